using UnityEngine;

public class FadeOut : MonoBehaviour {
	public Texture2D img;
	private float percent;
	public float speed = 0.02f;
	private float alpha = 1;
	// Use this for initialization
	void Start () {
		// Starts at 0.5 alpha. The first Update sets 1 minus speed, and alpha then falls by speed
		// each frame down to percent, which stays 0.
		guiTexture.color = new Color(0f,0f,0f,0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if(alpha>percent)
		{			
			alpha -= speed;
			guiTexture.color = new Color(0f,0f,0f,alpha);
		}
	}
}
