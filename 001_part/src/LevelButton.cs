using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level's button: shows whether the level is locked and, while it is, the videos still needed.
/// </summary>
public class LevelButton : MonoBehaviour {

	public int levelNo;
	public GameObject lockObj;
	public Text watchText;

	public void CheckDetail () {
		bool locked = !GameData.IsLevelUnlock (levelNo);
		lockObj.SetActive (locked);
		watchText.text = locked ? Menu.instance.GetWatchCountLevel (levelNo) + string.Empty : string.Empty;
	}
}
