using UnityEngine;

/// <summary>
/// Holds no state and does nothing on start or per frame.
/// </summary>
public class PauseButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
