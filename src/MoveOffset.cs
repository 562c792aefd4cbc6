using UnityEngine;

public class MoveOffset : MonoBehaviour {
	private float x;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Offset grows 0.03 per frame, so scroll speed depends on frame rate.
		x = x + 0.03f;
		this.renderer.material.mainTextureOffset= new Vector2 (x,0);
	}
}
