/*
 * Makes this object trail the player that GameCore selects. Awake picks player_pumpkin when
 * selectedChar is 1 and player_default otherwise. Update eases x toward the target, and eases y
 * toward 4 units above the target, or 4 below when reverseGravity is set.
 */
using UnityEngine;
 
 
 
public class SmoothFollow2D : MonoBehaviour {
	
	public Transform target;
	private Vector2 velocity;
	private float smoothTime = 0.4f; 
	public CharacterControl scriptChar;
	private GameCore core;
	
	private float newPosX;
	private float newPosY;
	
	
	void Awake () {
		
		if(GameObject.Find("GameCore") != null){
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		
		if(core.selectedChar == 1){
			if(GameObject.Find ("player_pumpkin") != null){
				target = GameObject.Find ("player_pumpkin").transform;
				scriptChar = target.GetComponent<CharacterControl>();
			}
			else{
				Debug.LogError("nao encontrou player_pumpkin");
			}
		}
		else{
			if(GameObject.Find ("player_default") != null){
				target = GameObject.Find ("player_default").transform;
				scriptChar = target.GetComponent<CharacterControl>();
			}
			else{
				Debug.LogError("nao encontrou player_default");
			}
		}
		
		newPosX = target.position.x;
	}
	
	void Update() {
		     
		// SmoothDamp carries velocity between frames, and x and y each keep their own component of
		// it.
		newPosX = Mathf.SmoothDamp(transform.position.x, target.position.x, ref velocity.x, smoothTime);
		
		if(scriptChar.reverseGravity){
			newPosY = Mathf.SmoothDamp(transform.position.y, target.position.y - 4, ref velocity.y, smoothTime);
		}
		else{
			newPosY = Mathf.SmoothDamp(transform.position.y, target.position.y + 4, ref velocity.y, smoothTime);
		}
		
		// A NaN x, detected by its string form, is replaced with the target's x so the position is
		// not set to NaN.
		if(newPosX.ToString() == "NaN"){
			transform.position = new Vector3(target.position.x, newPosY, transform.position.z);
		}
		else{
			transform.position = new Vector3(newPosX, newPosY, transform.position.z);
		}
    }
}
