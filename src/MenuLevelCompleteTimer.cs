using UnityEngine;

public class MenuLevelCompleteTimer : MonoBehaviour {
	private float counter;
	private float score;
	private float minutes;
	private float seconds;
	private float cont;
	
	public Timer tempo;
	public DoorFinal door;
	public TextMesh text;
	private int qtd;
	private GameCore core;

	void Start () {
		if (GameObject.Find("GameCore") != null ) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		// The door's score is read once when the screen starts, so later changes are not picked
		// up.
		score = door.score;
	}
	
	
	/// <summary>
	/// Shows the run's time as mm:ss, as Timer does: a score of 125 gives "02:05".
	/// </summary>
	void Update () {
		minutes = score % 3600 / 60;
		seconds = score % 3600 % 60;
		text.text = Mathf.Floor(minutes).ToString("00") + ":" + Mathf.Floor(seconds).ToString("00");
	}
}
