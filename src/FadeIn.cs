using UnityEngine;

public class FadeIn : MonoBehaviour {
	public Texture2D img;
	public float alpha;
	public float speed = 0.02f;
	public float percent = 1;
	// Use this for initialization
	void Start () {
		guiTexture.color = new Color(0f,0f,0f,0f);
	}
	
	// Update is called once per frame
	void Update () {
		// Alpha rises by speed every frame until it reaches percent. With the defaults it goes
		// from 0 to 1 in about 50 frames, regardless of frame rate.
		if(alpha<percent)
		{
			alpha += speed;
			guiTexture.color = new Color(0f,0f,0f,alpha);
		}
	}
}
