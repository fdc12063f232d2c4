using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message in the toast for about two seconds, then hides it.
/// </summary>
public class JNotification : MonoBehaviour {

	public static JNotification instance;

	public GameObject toast;
	public Text toastText;

	void Awake () {
		instance = this;
	}

	public void ToastMessage (string message) {
		Debug.Log ("Toast: " + message);
		toastText.text = message;
		toast.SetActive (true);
		CancelInvoke ("HideToast");
		Invoke ("HideToast", 2);
	}

	void HideToast () {
		toast.SetActive (false);
	}
}
