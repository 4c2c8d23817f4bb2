using UnityEngine;

public class LeagueGameplayManager : MonoBehaviour
{
    public Leagues theLeague;
    public Leagues prevLeague;

    public Mother mother;
    
    int current = 0;

    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

   
/// <summary>
/// Runs after every Update, so during Update prevLeague still holds last frame's league and can be
/// compared for a change.
/// </summary>
void LateUpdate()
    {
        prevLeague = theLeague;   
    }
}
