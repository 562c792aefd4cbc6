/*
 * Opens the pause menu on Escape, Return or a new touch on this button. It activates the menu,
 * starts GUIInGame's slide, freezes time with timeScale 0, sets GameCore.paused and deactivates
 * the listed buttons.
 */
using UnityEngine;

public class GUIPause : MonoBehaviour {
	
	private Touch touch;
	public GameObject menu;
	public GameObject[] buttons;
	public GUIInGame scriptMenu;
	private GameCore core;
	
	// Use this for initialization
	void Start () {
		if (GameObject.Find("GameCore")!=null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Return))
		{
			menu.SetActiveRecursively(true);
			scriptMenu.openMenu = true; 
			Time.timeScale = 0;
			core.paused = true;
			for (int i=0; i<buttons.Length; i++) {
				buttons[i].active = false;
			}
		}
		
		int cadTouchs = Input.touchCount;
		//se for maior que zero, tem algum toque no monitor!!
		if(cadTouchs!=0)
		{
			// Only the last touch is checked, so earlier fingers are ignored.
			touch = Input.GetTouch(cadTouchs-1);
			
			if(guiTexture.HitTest(touch.position)) {
				// The tint is brighter while the touch is over the button and dimmer otherwise, or
				// when there is no touch.
				guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			}
			else {
				guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.25f);
			}
			
			if(guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began) {
				core.touchSound();
				menu.SetActiveRecursively(true);
				scriptMenu.openMenu = true; 
				Time.timeScale = 0;
				core.paused = true;
				for (int i=0; i<buttons.Length; i++) {
					buttons[i].active = false;
				}
			}
		}else{
			guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.25f);
		}
	}
}
