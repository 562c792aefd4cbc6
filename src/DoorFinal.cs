/*
 * Ends a stage when a collider tagged "cbot" enters the door trigger. It takes the timer value as
 * the score, moves the character toward the door, and then opens the level-complete menu. The menu
 * coroutine grades stars, saves a new best time, unlocks the next stage and, after two seconds,
 * shows the menu with the stars and new-record badge. Awake must run first, since it finds
 * GameCore, the character, the timer and the stage number that the later steps index with.
 */
using UnityEngine;
using System.Collections;

public class DoorFinal : MonoBehaviour {
	private GameCore core;
	
	private Timer timer;
	public int stage;
	public int score;
	private bool passed;
	private MenuLevelComplete scriptLevelComplete;
	private int stars;
	public GameObject buttonsTimer;
	private float time;
    public CharacterControl scriptChar;
	private string stagetext;
	private bool submit;
	private bool ActiveNewRecord;
	
	public GUITexture fadeTexture;
	public GameObject levelCompleteMenu;
	
	private bool goRight;
	private bool goLeft;
	
	void Awake () {
		submit = false;
		
		if (GameObject.Find("GameCore") != null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		
		if (core.selectedChar == 1) {
			if (GameObject.Find("player_pumpkin") != null) {
				GameObject obj = GameObject.Find("player_pumpkin");
				scriptChar = obj.GetComponentInChildren<CharacterControl>();
			}
			else {
				Debug.LogError("nao encontrou player_pumpkin");
			}
		}
		else {
			if (GameObject.Find("player_default") != null) {
				GameObject obj = GameObject.Find("player_default");
				scriptChar = obj.GetComponentInChildren<CharacterControl>();
			}
			else {
				Debug.LogError("nao encontrou player_default");
			}
		}
		 
		timer = GameObject.Find("TIMER").GetComponent<Timer>();
		passed = false;
		// The stage number comes from characters 5 and 6 of the scene name: "fase_7" gives 7, and
		// "fase_12" (length 7) gives 12.
		stagetext = "" + Application.loadedLevelName[5];
		if (Application.loadedLevelName.Length == 7) {
			stagetext += "" + Application.loadedLevelName[6];
		}
		stage = int.Parse(stagetext);
	}

	// Update is called once per frame
	void Update () {
		// goRight and goLeft move the character 0.1 units per frame while set; nothing in this
		// class clears them.
		if(goRight) {
			scriptChar.transform.position = new Vector3(scriptChar.transform.position.x+0.1f, scriptChar.transform.position.y, scriptChar.transform.position.z);
		}
		
		if(goLeft) {
			scriptChar.transform.position = new Vector3(scriptChar.transform.position.x-0.1f, scriptChar.transform.position.y, scriptChar.transform.position.z);
		}
		
		// passed is cleared right after the coroutine starts, so the ads and the menu happen once
		// per trigger.
		if (passed) {
			if (!core.unlockedAll) {
				if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
					AdMobUnityPlugin.SetPosition("middle", "bottom"); //define a posicao do anuncio (ajuda na hora de centralizar)
					AdMobUnityPlugin.RefreshAd();
					AdMobUnityPlugin.ShowAds();
				}
           	}
			StartCoroutine(OpenLevelCompleteMenu());
			passed = false;
		}
	}
	
	IEnumerator OpenLevelCompleteMenu () {
	    // Lower times are better. With records3 at 45 and records2 at 60, a score of 40 gives 3
	    // stars, 50 gives 2 and 70 gives 1.
	    if (score < core.records3[stage]) {
			stars =3;
		} else if (score < core.records2[stage]) {
			stars =2;
		} else {
			stars =1;
		}
		
		// The old best is copied before it may be overwritten.
		core.oldStageTime = core.tempo_fases[stage];
		
		// A score equal to the stored time also counts as a record, and submit stops a second run
		// of the coroutine from saving again.
		if (score <= core.tempo_fases[stage] && !submit) {
			submit = true;
			core.tempo_fases[stage] = score;
			
			// From stage 15 on, unlocking needs unlockedAll, and stage 45 or later never unlocks
			// another. For example, stage 15 without unlockedAll unlocks nothing.
			if (stage < 15 || core.unlockedAll) {
				if (stage < 45) {
					core.UnlockStage(stage+1); // +1 para destravar a fase 'seguinte'
				}
			}
			core.Save (stage, score, stars); //numero da fase q acabou o jogo (stage, tempo q levou (score) e quantidade de estrelas conquistadas (stars)
			
			ActiveNewRecord = true;
		}
		
		// WaitForSeconds counts scaled time, so the menu appears two game seconds after the
		// trigger.
		yield return new WaitForSeconds (2);
		fadeTexture.enabled = true;
		levelCompleteMenu.SetActiveRecursively (true);
		scriptLevelComplete = levelCompleteMenu.GetComponent<MenuLevelComplete>();
		scriptLevelComplete.stars = stars; //quantidade de estrelas conquistadas na fase atual!
		if (ActiveNewRecord) {
			scriptLevelComplete.newRecord.renderer.enabled = true;
			scriptLevelComplete.StartCoroutine("AnimateNewRecord", false);
		} else {
			scriptLevelComplete.newRecord.renderer.enabled = false;
		}
	}

	void OnTriggerEnter (Collider other) {
		//camera for fase 47
		if (stage == 47) {
			GetComponent<Bezier>().enabled = false;
			Camera.main.GetComponent<CameraFPS>().enabled = false;
		}
		
		//Puzzle off
		if (stage == 46 || stage == 48) {
			core.puzzleChangeHologram = false;
			core.puzzleGravity = false;
		}
		
		core.restarted = 0;
		
		HUDIngame hud = GameObject.Find("HUDIngame").GetComponent<HUDIngame>();
		hud.labelSkip.renderer.enabled = false;
		hud.skipButton.renderer.enabled = false;
		
		 if (other.tag == "cbot") {
			time = timer.counter;
			buttonsTimer.SetActiveRecursively(false);
			
			// A character left of the parent's x + 1 is moved right; any other position is moved
			// left.
			if (scriptChar.transform.position.x < transform.parent.position.x + 1) {
				goRight = true;
			}
			else if (scriptChar.transform.position.x > transform.parent.position.x - 1) {
				goLeft = true;
			}
			
			// The score is whole seconds rounded down, so a counter of 37.8 gives 37.
			score = (int)Mathf.Floor(timer.counter);
			
			passed = true;
			// Disabling the collider stops the trigger from firing again.
			collider.enabled = false;
		}
	}
}
