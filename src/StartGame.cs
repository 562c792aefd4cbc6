/*
 * Main-menu start button. Start records the time and blocks menu clicks through
 * GameCore.podeClicarMenu, and Update lifts the block after one second. After that, releasing a
 * touch on the button, or pressing I, hides the start and options entries and shows story, arcade
 * and back, provided the main menu also accepts clicks.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	
	public GameObject startGame;
	public GameObject options;
	public GameObject story;
	public GameObject arcade;
	public GameObject back, coming;
	
	public MainMenu scriptMainMenu;
	
	private GameCore core;
	private float tempoInicio;
	
	void Start(){
		if(GameObject.Find("GameCore") != null){
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		
		tempoInicio = Time.time;
		core.podeClicarMenu = false;
		// Restores full GameCore volume, which scenes leading to help_new set to 0.
		core.audio.volume = 1f;
	}
	
	void Update () {
		
		// While the start entry is shown, its submenu entries are forced off every frame, so the
		// two sets never show together.
		if(startGame.active){
			story.active = false;
			arcade.active = false;
			back.active = false;
			coming.active = false;
		}
		
		if(Time.time > tempoInicio + 1){
			core.podeClicarMenu = true;
		}
		
		if(Input.touchCount > 0){
			Touch t = Input.GetTouch(Input.touchCount - 1);
			if(guiTexture.HitTest(t.position)){
				guiTexture.color = new Color(0.7f,0.7f,0.7f,0.5f);
			}
			else{
				guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
			}
			// The touch sound plays on any touch that starts over the button, even while clicks
			// are blocked.
			if(guiTexture.HitTest(t.position) && t.phase == TouchPhase.Began){
				core.touchSound();
			}
			if(guiTexture.HitTest(t.position) && t.phase == TouchPhase.Ended && scriptMainMenu.podeClicar && core.podeClicarMenu){
				startGame.active = false;
				options.active = false;
				story.active = true;
				arcade.active = true;
				back.active = true;
				guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
			}
		}
		else{
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
		}
		
		if(Input.GetKeyDown("i") && scriptMainMenu.podeClicar && core.podeClicarMenu){
			startGame.active = false;
			options.active = false;
			story.active = true;
			arcade.active = true;
			back.active = true;
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
		}
	}
}
