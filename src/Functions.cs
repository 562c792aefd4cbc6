using UnityEngine;

/// <summary>
/// Helpers that tint and shift the material of a HUD or menu object.
/// </summary>
public static class Functions {

	/// <summary>
	/// Sets the alpha of the object's material colour.
	/// </summary>
	public static void changeOpacity (GameObject obj, float alpha) {
		Color color = obj.renderer.material.color;
		obj.renderer.material.color = new Color(color.r, color.g, color.b, alpha);
	}

	/// <summary>
	/// Sets red, green and blue of the object's material colour to value, keeping alpha.
	/// </summary>
	public static void changeRGB (GameObject obj, float value) {
		Color color = obj.renderer.material.color;
		obj.renderer.material.color = new Color(value, value, value, color.a);
	}

	public static void changeTextureOffset (Renderer renderer, Vector2 offset) {
		renderer.material.mainTextureOffset = offset;
	}
}
