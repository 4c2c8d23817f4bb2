/*
 * Works as a pickup that adds match time when an input-controlled player touches it. On the first
 * such contact it deactivates itself, reports to the manager given in Setup, and plays the collect
 * animation, effect and sound.
 */
using UnityEngine;

public class ExtraTimeIcon : MonoBehaviour {
	
	public MeshRenderer ourRenderer;
	public ParticleSystem CollectFX;
	public SkeletonAnimation ourAnim;
	public GameObject ourRays;
	
	ExtraTimeManager ourMgr;
	bool isActive = true;
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Must run before collection, because OnTriggerEnter calls DeclareCollected on this manager.
	/// </summary>
	public void Setup(ExtraTimeManager mgr) {
		ourMgr = mgr;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnTriggerEnter(Collider other) {
		
		if (!isActive)
			return;
        if (other.gameObject.layer == LayerMask.NameToLayer("Player")) {
            ObjectController oc = other.GetComponent<ObjectController>();
            if (oc != null && oc.UnderInputControl) {
				isActive = false;
				ourMgr.DeclareCollected(this);
				ourAnim.state.SetAnimation(0, "collected", false);
				Instantiate(CollectFX, transform.position, Quaternion.Euler(new Vector3(-90, 0, 0)));

				AudioController.Play("ExtraTimeCollect");
				Destroy(ourRays);
				// Integer Random.Range excludes 8, so this adds 240, 300, 360 or 420 to the timer.
				FindObjectOfType<Mother>().theTimer.AddTime(60 * Random.Range(4, 8));
			}
        }
	}
}
