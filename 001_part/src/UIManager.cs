using UnityEngine;

/// <summary>
/// Holds the in-game HUD objects and shows or hides them together.
/// </summary>
public class UIManager : MonoBehaviour {

	public GameObject[] content;

	public void ShowContentTo (bool show) {
		foreach (GameObject g in content) {
			g.SetActive (show);
		}
	}
}
