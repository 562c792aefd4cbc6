/*
 * Shows the collected pieces of one of five nine-piece puzzles. ChangePuzzle passes the puzzle
 * number to HudPuzzle and hides every piece object. Then, for each slot, it activates that
 * puzzle's own piece if GameCore marks it collected, or the placeholder at the same slot in
 * objpuzzle0 if not. Start shows puzzle 1. ReadPuzzle copies GameCore's five flag arrays into this
 * component's fields.
 */
using UnityEngine;

public class MenuPuzzle : MonoBehaviour {
	private GameCore core;
	public Texture collected, uncollected;
	public Material matcollected,matuncollected;
	public bool change;
	/// <summary>
	/// Every array needs nine entries, because the loops index slots 0 to 8.
	/// </summary>
	public GameObject[] objpuzzle0 = new GameObject[9];
	public GameObject[] objpuzzle1 = new GameObject[9];
	public GameObject[] objpuzzle2 = new GameObject[9];
	public GameObject[] objpuzzle3 = new GameObject[9];
	public GameObject[] objpuzzle4 = new GameObject[9];
	public GameObject[] objpuzzle5 = new GameObject[9];
	/// <summary>
	/// Slot i of each puzzleN mirrors GameCore's puzzleN[i]. No puzzle0 flags exist, since
	/// objpuzzle0 holds the shared placeholders.
	/// </summary>
	public bool[] puzzle1 = new bool[9];
	public bool[] puzzle2 = new bool[9];
	public bool[] puzzle3 = new bool[9];
	public bool[] puzzle4 = new bool[9];
	public bool[] puzzle5 = new bool[9];
	private Material[] mat = new Material[2];
	public int selectedPuzzle;
	public HudPuzzle scriptHudPuzzle;
	
	void ReadPuzzle(){
		for (int i=0; i<9; i++) {
			puzzle1[i] = core.puzzle1[i];
			puzzle2[i] = core.puzzle2[i];
			puzzle3[i] = core.puzzle3[i];
			puzzle4[i] = core.puzzle4[i];
			puzzle5[i] = core.puzzle5[i];
		}
		
	}
	/// <summary>
	/// Turning everything off first means that, after a switch, only the chosen puzzle's pieces and
	/// placeholders are visible.
	/// </summary>
	void ClearPuzzle(){
		for (int i=0; i<9; i++) {
			objpuzzle0[i].active = false;
			objpuzzle1[i].active = false;
			objpuzzle2[i].active = false;
			objpuzzle3[i].active = false;
			objpuzzle4[i].active = false;
			objpuzzle5[i].active = false;
		}
	}
	/// <summary>
	/// num should be 1 to 5; any other value leaves every piece hidden after HudPuzzle is told. For
	/// example, puzzle 2 with slots 0 and 4 collected shows objpuzzle2[0] and objpuzzle2[4], plus
	/// placeholders in the other seven slots.
	/// </summary>
	public void ChangePuzzle(int num){
		scriptHudPuzzle.ChangePuzzle(num);
		ClearPuzzle();
		if (num == 1) {
			for (int i=0; i<9; i++) {
				if(core.puzzle1[i]){
					objpuzzle1[i].active = true;
					objpuzzle0[i].active = false;
				}else{
					objpuzzle1[i].active = false;
					objpuzzle0[i].active = true;
				}
			}
		} else if (num == 2) {
			for (int i=0; i<9; i++) {
				if(core.puzzle2[i]){
					objpuzzle2[i].active = true;
					objpuzzle0[i].active = false;
				}else{
					objpuzzle2[i].active = false;
					objpuzzle0[i].active = true;
				}
			}
		} else if (num == 3) {
			for (int i=0; i<9; i++) {
				if(core.puzzle3[i]){
					objpuzzle3[i].active = true;
					objpuzzle0[i].active = false;
				}else{
					objpuzzle3[i].active = false;
					objpuzzle0[i].active = true;
				}
			}
		} else if (num == 4) {
			for (int i=0; i<9; i++) {
				if(core.puzzle4[i]){
					objpuzzle4[i].active = true;
					objpuzzle0[i].active = false;
				}else{
					objpuzzle4[i].active = false;
					objpuzzle0[i].active = true;
				}
			}
		} else if (num == 5) {
			for (int i=0; i<9; i++) {
				if(core.puzzle5[i]){
					objpuzzle5[i].active = true;
					objpuzzle0[i].active = false;
				}else{
					objpuzzle5[i].active = false;
					objpuzzle0[i].active = true;
				}
			}
		}
	}
	/// <summary>
	/// Awake fetches GameCore before any Start runs, so ChangePuzzle has it even if another
	/// script's Start calls it first.
	/// </summary>
	void Awake(){
		if (GameObject.Find("GameCore") != null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
	}
	// Use this for initialization
	void Start () {
		if (GameObject.Find("GameCore") != null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		ChangePuzzle(1);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
