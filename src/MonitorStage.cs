/*
 * Shows the current stage number and label on text meshes. The number is read from the scene name
 * after its first five characters, so "fase_7" gives "07", and the label is "Fase" or "Stage"
 * according to GameCore's language.
 */
using UnityEngine;

public class MonitorStage : MonoBehaviour {
	private GameCore core;
	public TextMesh stageNumber;
	public TextMesh stageText;
	// Use this for initialization
	void Start () {
		if (GameObject.Find("GameCore") != null ) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		// int.Parse throws if the rest of the name after the first five characters is not a
		// number.
		int num = int.Parse(Application.loadedLevelName.Remove(0, 5));
		if (num < 10) {
			stageNumber.text = "0"+num;
		} else {
			stageNumber.text = ""+num;
		}
		
		if (core.isPortuguese) {
			stageText.text = "Fase";
		} else {
			stageText.text = "Stage";
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
