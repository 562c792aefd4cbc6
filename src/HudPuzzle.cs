using UnityEngine;

/// <summary>
/// Tabs of the puzzle menu. The chosen puzzle's tab is opaque and the others are half faded.
/// </summary>
public class HudPuzzle : MonoBehaviour {

	/// <summary>
	/// Tabs "Puzzle1" to "Puzzle5", in order.
	/// </summary>
	public GameObject[] tabs = new GameObject[5];

	/// <summary>
	/// num runs from 1 to 5.
	/// </summary>
	public void ChangePuzzle (int num) {
		for (int i = 0; i < tabs.Length; i++) {
			if (i == num - 1) {
				Functions.changeOpacity(tabs[i], 1f);
			}
			else {
				Functions.changeOpacity(tabs[i], 0.5f);
			}
		}
	}
}
