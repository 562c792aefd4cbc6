/*
 * Holds public open and close state flags for a door and looks up GameCore when present.
 */
using UnityEngine;

public class DoorWhite : MonoBehaviour {

	public bool open;
	public bool close;
	public bool opened;
	public bool closed;
	public GameCore core;
	
	// Use this for initialization
	void Start () {
		if (GameObject.Find("GameCore")!=null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
	}
}
