/*
 * A ground patch that slows players and balls. At Start it gets a random uniform scale of 1–1.6
 * and a random flat rotation. Players entering or leaving register or unregister it with their
 * SlowPatchManager. A ball entering keeps BallStopAmount of its velocity if loose, and a splash
 * matching the patch type spawns at it.
 */
using UnityEngine;

public class SlowPatch : MonoBehaviour
{
    public float Amount;
    public float BallStopAmount;

    public tk2dBaseSprite ourSprite;

    public SlowPatchType ourType;

    public GameObject mudSplash;
    public GameObject snowSplash;
    public GameObject rainSplash;

	void Start () 
    {
        float randomScale = Random.Range(1f,1.6f);
        transform.localScale = new Vector3(randomScale, randomScale, randomScale);
        // The integer Random.Range gives whole degrees from 0 to 359.
        transform.localRotation = Quaternion.Euler(new Vector3(90f, 0f, Random.Range(0, 360)));
    }

    public void RandomiseFade(float min, float max)
    {
        Color c = ourSprite.color;
        c.a = Random.Range(min, max);
        ourSprite.color = c;
    }

    void Update ()
    {
	
	}

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            SlowPatchManager man = other.GetComponent<SlowPatchManager>();

            if(man!=null)
            {
                man.RegisterSlowPatch(this);
            }
        }

        GameObject go;

        if(other.gameObject.layer==LayerMask.NameToLayer("Ball"))
        {
            Ball b = other.GetComponent<Ball>();

            if(b!=null)
            {
                if(!b.GetIsOwned())
                {
                    // Applied once on entry. For example, BallStopAmount 0.5 halves a loose ball's
                    // speed, while an owned ball keeps its speed.
                    b.ourRigidbody.velocity *= BallStopAmount;
                }

                // The splash spawns for owned and loose balls alike, laid flat by the 90-degree x
                // rotation.
                switch(ourType)
                {
                    case SlowPatchType.Mud:
                        go = Instantiate(mudSplash, b.ourTransform.position, Quaternion.identity);
                        go.transform.rotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
                        break;
                    case SlowPatchType.Snow:
                        go = Instantiate(snowSplash, b.ourTransform.position, Quaternion.identity);
                        go.transform.rotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
                        break;
                    case SlowPatchType.Rain:
                        go = Instantiate(rainSplash, b.ourTransform.position, Quaternion.identity);
                        go.transform.rotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
                        break;
                }
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            SlowPatchManager man = other.GetComponent<SlowPatchManager>();

            if (man != null)
            {
                man.UnregisterSlowPatch(this);
            }
        }
    }
}
