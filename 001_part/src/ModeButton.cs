using UnityEngine;

/// <summary>
/// A mode's button: shows whether the mode is locked.
/// </summary>
public class ModeButton : MonoBehaviour {

	public int modeNo;
	public GameObject lockObj;

	void Start () {
		CheckDetail ();
	}

	public void CheckDetail () {
		lockObj.SetActive (!GameData.IsModeUnlock (modeNo));
	}
}
