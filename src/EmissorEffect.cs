/*
 * Spins an emitter around its forward axis while it is visible and the game isn't paused. A
 * destroyable emitter spawns sparks and removes itself, its light and its cube when something
 * enters its trigger.
 */
using UnityEngine;

public class EmissorEffect : MonoBehaviour {
		
	public GameObject sparks;
	public Transform transformSpark;
	public GameObject emissorLight;
	public bool destroyable;
	public GameObject cubinho;
	private GameCore core;
	private Transform myTransform;
	
	void OnBecameVisible() {
		enabled = true;
	}
	
	void OnBecameInvisible() {
		enabled = false;
	}
	
	// Use this for initialization
	void Start () {
		// Update stays off until OnBecameVisible turns the component back on.
		enabled = false;
		myTransform = transform;
		
		if (GameObject.Find("GameCore")!=null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (core != null) {
			if (!core.paused) {
				// 200 degrees per second, scaled by frame time.
				myTransform.Rotate(Vector3.forward*200*Time.deltaTime);
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (destroyable) {
			Instantiate(sparks,transformSpark.position,sparks.transform.rotation);
			Destroy(emissorLight);
			Destroy(cubinho);
			Destroy(gameObject);
		}
	}
}
