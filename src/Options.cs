/*
 * Highlights while the latest touch is over this texture and plays the touch sound when one
 * begins. When a touch ends on it while the main menu accepts clicks, it blocks main-menu clicks,
 * sets openMenu on MenuOptions and activates the options menu tree.
 */
using UnityEngine;

public class Options : MonoBehaviour {
	
	public bool podeClicar = false;
	public GameObject menuOptions;
	public MenuOptions scriptMenuOptions;
	private int cont;
	
	public MainMenu scriptMainMenu;
	private GameCore core;
	
	void Start(){
		if(GameObject.Find("GameCore") != null){
			core = GameObject.Find("GameCore").GetComponent<GameCore>();			
		}
	}
	
	void Update () {
		if(Input.touchCount > 0){
			Touch t = Input.GetTouch(Input.touchCount - 1);
			if(guiTexture.HitTest(t.position)){
				guiTexture.color = new Color(0.7f,0.7f,0.7f,0.5f);
			}
			else{
				guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
			}
			if(guiTexture.HitTest(t.position) && t.phase == TouchPhase.Began && scriptMainMenu.podeClicar){
				core.touchSound();
			}
			if(guiTexture.HitTest(t.position) && t.phase == TouchPhase.Ended && scriptMainMenu.podeClicar){
				guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
				scriptMainMenu.podeClicar = false;
				scriptMenuOptions.openMenu = true;
				// An OkButton sets this back to true once the main menu has regrown to full
				// height.
				podeClicar = false;
				menuOptions.SetActiveRecursively(true);
			}
		}
		else{
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
		}
	}
}
