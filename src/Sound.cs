/*
 * Toggles GameCore.sound when the latest touch begins on this texture. The alpha shows the state
 * each frame: 0.5 when sound is on and 0.2 when it is off.
 */
using UnityEngine;

public class Sound : MonoBehaviour {
	
	private GameCore core;
	private bool trocar = false;
	private bool sound;
	
	void Start () {
		core = GameObject.Find ("GameCore").GetComponent<GameCore>();
	}
	
	void Update () {
		sound = core.sound;
		if(sound){
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
		}
		else{
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.2f);
		}
		
		if(Input.touchCount > 0){
			Touch t = Input.GetTouch(Input.touchCount - 1);
			if(guiTexture.HitTest(t.position) && t.phase == TouchPhase.Began){
				trocar = true;
				core.touchSound();
			}
		}
		
		// Clearing trocar here stops the next block from flipping the value straight back in the
		// same frame.
		if(trocar && sound){
			trocar = false;
			sound = false;
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.2f);
			core.sound = false;
		}
		
		if(trocar && !sound){
			trocar = false;
			sound = true;
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
			core.sound = true;
		}
	}
}
