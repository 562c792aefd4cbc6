/*
 * Cycles the GUITexture through textures by elapsed time.
 */
using UnityEngine;

public class GIF : MonoBehaviour 
{
	
	public Texture[] textures;
	public float changeInterval = 0.33f;

	
	
	void Update() 
	{
		if(textures.Length == 0)
					return;


		// At time 1.0 with interval 0.33, index is 3, and with three textures 3 % 3 gives 0, the
		// first texture. The empty check above avoids a modulo by zero.
		int index = (int) (Time.time / changeInterval);
		index = index % textures.Length;
		guiTexture.texture = textures[index];
	}
}
