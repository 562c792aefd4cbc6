/*
 * Opens the stage menu when a touch ends on this button while both the main menu and GameCore
 * accept clicks. It blocks main-menu clicks, sets openMenu on MenuFases, activates menuFases and
 * then deactivates the stage groups that do not match Fases.lista.
 */
using UnityEngine;

public class StartStory : MonoBehaviour {
	
	public GameObject menuFases;
	public GameObject fases1_10;
	public GameObject fases11_20;
	public GameObject fases21_30;
	public Fases scriptFases;
	public MenuFases scriptMenuFases;
	private int cont;
	
	public MainMenu scriptMainMenu;
	
	
	private GameCore core;
	
	public bool podeClicar = true; 
	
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
			// The click sound checks the local podeClicar, while the open action checks the
			// MainMenu and GameCore flags instead.
			if(guiTexture.HitTest(t.position) && t.phase == TouchPhase.Began && podeClicar){
				core.touchSound();
			}
			if(guiTexture.HitTest(t.position) && t.phase == TouchPhase.Ended && scriptMainMenu.podeClicar && core.podeClicarMenu){
				guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
				scriptMainMenu.podeClicar = false;
				scriptMenuFases.openMenu = true;
				menuFases.SetActiveRecursively(true);
				// A lista of 1, 2 or 3 keeps fases1_10, fases11_20 or fases21_30 active
				// respectively; any other value leaves all three groups active.
				if(scriptFases.lista == 1){
					fases11_20.SetActiveRecursively(false);
					fases21_30.SetActiveRecursively(false);
				}
				else if(scriptFases.lista == 2){
					fases1_10.SetActiveRecursively(false);
					fases21_30.SetActiveRecursively(false);
				}
				else if(scriptFases.lista == 3){
					fases1_10.SetActiveRecursively(false);
					fases11_20.SetActiveRecursively(false);					
				}
			}
		}
		else{
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
		}
	}
}
