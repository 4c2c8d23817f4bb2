/*
 * Holds a player's renderer, Spine skeleton animation and the list of directions it accepts, so
 * other code can test a direction or hide the body.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectBodyManager : MonoBehaviour
{
    

    public MeshRenderer ourRenderer;

    public List<ObjectDir> ourDirs;

    public SkeletonAnimation ourAnim;

    public ObjectController controller;
    // Start is called before the first frame update
    void Start()
    {
        // Routes every Spine animation event from this skeleton to EventHandler.
        ourAnim.state.Event += EventHandler;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool TestDir( ObjectDir d )
    {
        if ( ourDirs.Contains( d ) )
        {
            return ( true );
        }
        return ( false );
    }

    public void Show( bool on )
    {
        ourRenderer.enabled = on;
    }

    public void EventHandler( Spine.AnimationState state, int trackIndex, Spine.Event e )
    {
        if ( e.Data.name.StartsWith( "SetState" ) )
        {
        }

    }


}
