/*
 * Opens one of three external pages, a store listing, a social page or a studio site. It reacts
 * when the first frame of the latest touch lands on the matching texture, but only while the main
 * menu accepts clicks.
 */
using UnityEngine;

public class Rate : MonoBehaviour {
	
	public GUITexture facebook;
	public MainMenu scriptMainMenu;
    public GUITexture gardebex;
	private GameCore core;
	
	void Start(){
		if(GameObject.Find("GameCore") != null){
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		
	}
	
	void Update () {
		if(Input.touchCount > 0){
			Touch t = Input.GetTouch(Input.touchCount - 1);
			if(guiTexture.HitTest(t.position) && t.phase == TouchPhase.Began && scriptMainMenu.podeClicar){
				core.touchSound();
				Application.OpenURL("market://details?id=com.example.cbot");
			}
			if(facebook.HitTest(t.position) && t.phase == TouchPhase.Began && scriptMainMenu.podeClicar){
				core.touchSound();
				Application.OpenURL("http://www.facebook.com/examplegamepage");
			}
            if(gardebex.HitTest(t.position) && t.phase == TouchPhase.Began && scriptMainMenu.podeClicar){
				core.touchSound();
				Application.OpenURL("http://www.studio.example");
			}
		}
	}
}
