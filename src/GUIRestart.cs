using UnityEngine;

/// <summary>
/// Restart button: it plays a sound when pressed and reloads the current scene on release.
/// </summary>
public class GUIRestart : MonoBehaviour {
	
	private GameCore core;
	
	// Use this for initialization
	void Start () {
		if (GameObject.Find("GameCore")!=null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		int cadTouchs = Input.touchCount;
		//se for maior que zero, tem algum toque no monitor!!
		if(cadTouchs!=0)
		{
			Touch touch = Input.GetTouch(cadTouchs-1);
			
			//toque no botao
			if(guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began) {
				core.touchSound();
			}
			// The reload happens only when a touch ends over the button. A touch that starts here
			// and ends elsewhere just plays the sound.
			if(guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Ended) {
				guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				Application.LoadLevel(Application.loadedLevelName);
			}
			// Highlight follows the last touch: 0.5 alpha while over the button, 0.25 otherwise or
			// with no touch.
			if(guiTexture.HitTest(touch.position)) {
				guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			}
			else {
				guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.25f);
			}
		}else{
			guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.25f);
		}
	}
}
