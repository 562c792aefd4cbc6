using UnityEngine;

public class EfeitoMenu : MonoBehaviour {
	
	Color corSim = new Color(0.5f, 0.5f, 0.5f, 0.2f);
	Color corNao = new Color(0.5f, 0.5f, 0.5f, 0.3f);
	
	/// <summary>
	/// The 0.001 s ping-pong is far shorter than a frame, so each frame samples an unrelated point.
	/// Alpha jumps between 0.2 and 0.3.
	/// </summary>
	float duration = 0.001f;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float t=Mathf.PingPong(Time.time, duration) /duration;
		guiTexture.color = Color.Lerp(corSim, corNao, t);
	}
}
