/*
 * Keeps this object turned toward the player character. Start picks that character from GameCore's
 * selectedChar, and LateUpdate eases the rotation toward it, so the aim follows movement made
 * earlier in the same frame.
 */
using UnityEngine;

public class SmoothLookAt : MonoBehaviour {
	
	public Transform target;
	
	private GameCore core;
	float damping = 6.0f;
	bool smooth = true;
	
	void LateUpdate () {
		if (target) {
			if (smooth)
			{
				// Look at and dampen the rotation
				Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
				// Slerp by deltaTime times damping covers a fraction of the remaining angle each
				// frame. At 60 fps with damping 6 that is 0.1, so the turn slows as the aim closes
				// in.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}
			else
			{
				// Just lookat
				transform.LookAt(target);
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		if(rigidbody)
			rigidbody.freezeRotation = true;
		if(GameObject.Find("GameCore") != null){
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		if(core.selectedChar == 1){
			if(GameObject.Find("player_pumpkin") != null){
				target = GameObject.Find("player_pumpkin").transform;
			}else{
				Debug.LogError("nao encontrou player_pumpkin");
			}
		}else{
			if(GameObject.Find("player_default") != null){
				target = GameObject.Find("player_default").transform;
			}else{
				Debug.LogError("nao encontrou player_default");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
