/*
 * Two touch buttons, both acting on the first frame of the latest touch. This texture loads the
 * quadrinhos scene. The help texture loads help_new after muting GameCore audio and setting
 * fromOptions.
 */
using UnityEngine;

public class OpenHQ : MonoBehaviour {
	
	private GameCore core;

	public GUITexture help;
	
	void Start(){
		if(GameObject.Find("GameCore") != null){
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
	}
	
	
	void Update () {
		if(Input.touchCount > 0){
			Touch t = Input.GetTouch(Input.touchCount - 1);			
			if(guiTexture.HitTest(t.position) && t.phase == TouchPhase.Began){
				core.LoadSemTocar();
				core.touchSound();
                Application.LoadLevel("quadrinhos");
			}
			if(help.HitTest(t.position) && t.phase == TouchPhase.Began){
				core.LoadSemTocar();
				core.touchSound();
				core.audio.volume = 0f;
				core.fromOptions = true;
				Application.LoadLevel("help_new");
			}
		}
	}
}
