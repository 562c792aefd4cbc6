using UnityEngine;

public class FadeOutMesh : MonoBehaviour {
	
	private float percent;
	public float speed = 0.02f;
	private float alpha = 1;
	
	// Use this for initialization
	void Start () {
		renderer.material.color = new Color(0,0,0,1);
	}
	
	// Update is called once per frame
	void Update () {
		// Fades from opaque black by speed per frame. At 0.02 that takes about 50 frames to reach
		// zero.
		if(alpha>percent) {			
			alpha -= speed;
			renderer.material.color = new Color(0,0,0,alpha);
		}
	}
}
