/*
 * Toggles the game music from a GUI button. Each frame the button's alpha shows GameCore's music
 * flag: 0.5 when on and 0.2 when off. A touch that begins on the button sets trocar, and the
 * matching block below flips the flag, stops or plays GameCore's audio source, and saves the
 * setting.
 */
using UnityEngine;

public class Music : MonoBehaviour {
	
	private GameCore core;
	private bool trocar;
	private bool music;
	
	// Use this for initialization
	void Start () {
		core = GameObject.Find("GameCore").GetComponent<GameCore>();
	}
	
	// Update is called once per frame
	void Update () {
		music = core.music;
		
		if (music) {
			guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		} else {
			guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.2f);
		}
		
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(Input.touchCount - 1);
			if (guiTexture.HitTest (touch.position) && touch.phase == TouchPhase.Began) {
				trocar = true;
				core.touchSound();
			}
		}
		// Only one of these two blocks runs per tap, because the first clears trocar before the
		// second is checked.
		if (trocar && music) {
			trocar = false;
			music = false;
			guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.2f);
			core.music = false;
			core.audio.Stop();
			core.SaveAudio();
		}
		
		if (trocar && !music) {
			trocar = false;
			music = true;
			guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			core.music = true;
			core.audio.Play();
			core.SaveAudio();
		}
		
	}
}
