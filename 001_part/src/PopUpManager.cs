using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens the popup with a message's text and either the OK button or the Yes and No buttons; each
/// button closes it.
/// </summary>
public class PopUpManager : MonoBehaviour {

	public static PopUpManager instance;

	public enum TypeOfButton { ok, yesNo }

	public enum TypeOfMessage {
		youtubsubsSucc, googleloginsucc, unlockAllPlayerPurchased, noAdsPurchased, unlockAllLevelPurchased, purchasedCoins,
		sucModeisUnlock, unlockAllModesPurchased, GetCoins_Succ, playerIsUnlock_Succ, levelisUnlock_Succ, insufficentCoins, fbloginsucc
	}

	/// <summary>
	/// One text per TypeOfMessage, in its order.
	/// </summary>
	string[] messages = {
		"Thanks for subscribing to our channel!",
		"Signed in with Google!",
		"All players are unlocked!",
		"Ads are removed!",
		"All levels are unlocked!",
		"Coins purchased!",
		"Mode unlocked!",
		"All modes are unlocked!",
		"You got coins!",
		"Player unlocked!",
		"Level unlocked!",
		"Insufficient coins!",
		"Signed in with Facebook!"
	};

	public GameObject popUp;
	public Text messageText;
	public GameObject okBtn, yesBtn, noBtn;

	void Awake () {
		instance = this;
	}

	public void SetMessage (TypeOfButton button, TypeOfMessage message) {
		messageText.text = messages [(int)message];
		okBtn.SetActive (button == TypeOfButton.ok);
		yesBtn.SetActive (button == TypeOfButton.yesNo);
		noBtn.SetActive (button == TypeOfButton.yesNo);
		popUp.SetActive (true);
	}

	public void ClosePopUp () {
		popUp.SetActive (false);
	}
}
