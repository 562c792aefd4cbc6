using UnityEngine;

public class MenuLevelCompleteTimer : MonoBehaviour {
	private float counter;
	private float counter2;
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
		counter2 = door.score;
	}
	
	
	void Update () {
	}
}
