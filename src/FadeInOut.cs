using UnityEngine;

/// <summary>
/// It keeps one private flag, and its Start and Update do nothing.
/// </summary>
public class FadeInOut : MonoBehaviour {

	bool effect;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
