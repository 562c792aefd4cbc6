/*
 * A spinning puzzle piece placed in a stage. It is hidden together with its sibling Plane if
 * GameCore already records it as collected. When a cbot collider touches it, the piece is recorded
 * and both are hidden.
 */
using UnityEngine;

public class PiecePuzzle : MonoBehaviour {
	
	private GameCore core;
	public int puzzleNumber;
	public int pieceNumber;
	
	void Start () {
		// The scene name minus its first five characters must parse as an integer; for example,
		// fase_12 gives 12.
		int stage = int.Parse(Application.loadedLevelName.Remove(0,5));
		
		if(GameObject.Find("GameCore") != null){
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		
		// Stages map to five puzzles of nine pieces each: stage 12 gives puzzle 2, piece 3. Above
		// 45, both fields keep their previous values.
		if(stage <= 9){
			puzzleNumber = 1;
			pieceNumber = stage;
		}
		else if(stage <= 18){
			puzzleNumber = 2;
			pieceNumber = stage - 9;
		}
		else if(stage <= 27){
			puzzleNumber = 3;
			pieceNumber = stage - 18;
		}
		else if(stage <= 36){
			puzzleNumber = 4;
			pieceNumber = stage - 27;
		}
		else if(stage <= 45){
			puzzleNumber = 5;
			pieceNumber = stage - 36;
		}		
		
		gameObject.active = !core.isCollectedPuzzle(puzzleNumber,pieceNumber);
		transform.parent.FindChild("Plane").gameObject.active = !core.isCollectedPuzzle(puzzleNumber,pieceNumber);
	}
	
	void Update () {
		transform.Rotate(Vector3.up * Time.deltaTime * 200);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "cbot"){
			core.CollectPuzzle(puzzleNumber,pieceNumber);
			gameObject.active = false;
			transform.parent.FindChild("Plane").gameObject.active = false;
		}
	}
}
