/*
 * Closes the options panel when a touch ends on this button, or Escape is pressed, while
 * podeClicar is set, and saves language and audio through GameCore. It then animates over many
 * frames. The panel, which is this object's parent, first shrinks in y to 0.01 while drifting up,
 * then shrinks in x to 0 while drifting right. At that point the main menu is reactivated and
 * grown in x and then in y, and guiFeint slides toward x 0. Only then are main-menu clicks
 * re-enabled, closeMenuOptions cleared and the panel deactivated.
 */
using UnityEngine;

public class OkButton : MonoBehaviour {
	
	public GameObject mainMenu;
	public bool closeMenuOptions = false;
	public bool podeClicar = false;
	public Options scriptOptions;
	public MenuOptions scriptMenuOptions;
	private GameCore core;
	
	public GameObject guiFeint;
	public MainMenu scriptMainMenu;
	
	void Start(){
		core = GameObject.Find("GameCore").GetComponent<GameCore>();
	}
	
	
	void Update () {
		// Escape takes the same close path as releasing a touch on the button, and it also blocks
		// the options menu's own clicks.
		if(Input.GetKeyDown(KeyCode.Escape) && podeClicar){
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
			closeMenuOptions = true;
			podeClicar = false;
			scriptMenuOptions.podeClicar = false;
			core.SaveLanguage();
			core.SaveAudio();
		}
		
		if(Input.touchCount > 0){
			// Only the most recent touch is read.
			Touch t = Input.GetTouch(Input.touchCount - 1);
			if(guiTexture.HitTest(t.position)){
				guiTexture.color = new Color(0.7f,0.7f,0.7f,0.5f);
			}
			else{
				guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
			}
			if(guiTexture.HitTest(t.position) && t.phase == TouchPhase.Began && podeClicar){
				core.touchSound();
			}
			if(guiTexture.HitTest(t.position) && t.phase == TouchPhase.Ended && podeClicar){
				guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
				closeMenuOptions = true;
				podeClicar = false;
				scriptMenuOptions.podeClicar = false;
				core.SaveLanguage();
				core.SaveAudio();
			}
		}
		else{
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
		}
		
		if(closeMenuOptions){
			scriptOptions.podeClicar = false;
			// The exact comparison holds because Clamp pins y at its 0.01 floor, so the y phase
			// must finish before x starts; from y 1 that takes about ten frames of 0.1.
			if(transform.parent.localScale.y == 0.01f){
				transform.parent.localScale = new Vector3(Mathf.Clamp(transform.parent.localScale.x - 0.1f, 0f, 1f), transform.parent.localScale.y, transform.parent.localScale.z);
				transform.parent.position = new Vector3(Mathf.Clamp(transform.parent.position.x + 0.05f, 0f, 0.5f), transform.parent.position.y, transform.parent.position.z);
			}
			else{
				transform.parent.localScale = new Vector3(transform.parent.localScale.x, Mathf.Clamp(transform.parent.localScale.y - 0.1f, 0.01f, 1f), transform.parent.localScale.z);
				transform.parent.position = new Vector3(transform.parent.position.x, Mathf.Clamp(transform.parent.position.y + 0.05f, 0f, 0.5f), transform.parent.position.z);
			}
			
			// x reaches exactly 0 through the clamp floor, about ten more frames from x 1.
			if(transform.parent.localScale.x == 0f){
				mainMenu.SetActiveRecursively(true);
				// The main menu grows in x by 0.06 per frame first, and grows in y only once x is
				// clamped at exactly 1.
				if(mainMenu.transform.localScale.x == 1f){
					mainMenu.transform.localScale = new Vector3(mainMenu.transform.localScale.x, Mathf.Clamp(mainMenu.transform.localScale.y + 0.1f, 0f, 1f), mainMenu.transform.localScale.z);
					mainMenu.transform.position = new Vector3(mainMenu.transform.position.x, Mathf.Clamp(mainMenu.transform.position.y - 0.05f, 0f, 0.5f), mainMenu.transform.position.z);
				}
				else{
					mainMenu.transform.localScale = new Vector3(Mathf.Clamp(mainMenu.transform.localScale.x + 0.06f, 0f, 1f), mainMenu.transform.localScale.y, mainMenu.transform.localScale.z);
					mainMenu.transform.position = new Vector3(Mathf.Clamp(mainMenu.transform.position.x - 0.03f, 0f, 0.5f), mainMenu.transform.position.y, mainMenu.transform.position.z);
				}
				if(mainMenu.transform.localScale.y == 1f){
					guiFeint.transform.position = new Vector3(Mathf.Clamp(guiFeint.transform.position.x + 0.005f, -0.12f, 0f), guiFeint.transform.position.y, guiFeint.transform.position.z);
					// This flag is cleared at the top of the block each frame, so it stays true
					// only once closeMenuOptions is turned off.
					scriptOptions.podeClicar = true;
				}
				
				// guiFeint moves 0.005 per frame up to the clamp ceiling of 0, so starting from
				// -0.12 this takes 24 frames.
				if(guiFeint.transform.position.x == 0f){
					scriptMainMenu.podeClicar = true;
					closeMenuOptions = false;
					// Deactivating the parent also stops this Update, which ends the animation.
					transform.parent.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
}
