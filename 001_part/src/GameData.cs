/*
 * Static helpers persist game progress in Unity's PlayerPrefs, each value under a key made of a
 * fixed prefix plus a number or type string. Each getter must build the same key string as its
 * matching setter. Unlock flags are stored as strings and count only when they equal "true"
 * exactly. Missing keys return 0 for ints unless a default is passed, and an empty string for
 * strings.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
	/// <summary>
	/// These static fields live only in memory and are never written to PlayerPrefs.
	/// </summary>
	public static bool canLoadDailyReward;
	public static int vipBonus = 1;

	public static int GetBestScore(int levelno) {
		// A level with no saved score returns 0; for example, level 3 reads the key
		// "BestScoreOf3".
		return PlayerPrefs.GetInt (string.Concat("BestScoreOf", levelno));
	}

	public static void SetBestScore(int levelNo,int toValue) {
		PlayerPrefs.SetInt (string.Concat("BestScoreOf", levelNo), toValue);
	}

	//// Get and Set Is Ad Watched already.
	public static int GetAlreadyWatchCountOf(string _type) {
		return PlayerPrefs.GetInt ("AlreadyWatchCountOf" + _type);
	}

	public static void SetAlreadyWatchCountOf(string _type,int _ofNo) {
		PlayerPrefs.SetInt ("AlreadyWatchCountOf" + _type, _ofNo);
	}

	// For Coins Set and Get.
	public static int GetCoins() {
		return PlayerPrefs.GetInt ("Coins");
	}

	public static void SetCoins(int _toValue) {
		PlayerPrefs.SetInt ("Coins",_toValue);
	}

	// Setthe levelNo.
	public static int GetLevel() {
		// Defaults to 1 so a fresh install starts at level 1 rather than 0.
		return PlayerPrefs.GetInt ("Level", 1);
    }

    public static void SetLevel(int _toValue) {
		PlayerPrefs.SetInt ("Level",_toValue);
	}

	// for Mode.
	public static int GetMode() {
		return PlayerPrefs.GetInt ("Mode");
	}

	public static void SetMode(int _toValue) {
		PlayerPrefs.SetInt ("Mode",_toValue);
	}

	//// GameMode
	public static bool IsModeUnlock(int modeNo) {
		// Modes 1, 6 and 11 are unlocked whatever is stored, so saving "false" for them has no
		// effect.
		if(PlayerPrefs.GetString("IsMode" + modeNo + "Unlock") == "true" || modeNo == 1 || modeNo == 6 || modeNo == 11) {
			return true;
		} else {
			return false;
		}
	}

	public static void SetIsModeUnlockTo(string lockValue, int modeNo) {
		PlayerPrefs.SetString("IsMode" + modeNo + "Unlock",lockValue);
	}


	/** For IsLevel Unlock.*/
	public static bool IsLevelUnlock(int levelNo) {
		// Level 1 is always unlocked, even with no key saved.
		if(PlayerPrefs.GetString ("IsLevelUnlock" + levelNo) == "true" || levelNo == 1) {
			return true;
		} else {
			return false;
		}
	}

	public static void SetIsLevelUnlockTo(string _toValue,int levelNo) {
		PlayerPrefs.SetString("IsLevelUnlock" + levelNo, _toValue);
	}

	//************* ComeFrom
	public static string ComeFrom() {
		return PlayerPrefs.GetString ("ComeFrom");
	}

	public static void SetComeFrom(string _tovalue) {
		PlayerPrefs.SetString("ComeFrom", _tovalue);
	}

	// For PLayer.

	public static void SetCurrentPlayerNo(int _toValue) {
		PlayerPrefs.SetInt ("CurrentPlayerNo", _toValue);
	}

	public static int GetCurrentPlayerNo() {
		return PlayerPrefs.GetInt("CurrentPlayerNo", 1);
	}

	public static void SetPlayerUnlockTo(string _toValue,int playerNo) {
		PlayerPrefs.SetString("PlayerIsPlayer" + playerNo + "Unlock", _toValue);
	}

	public static bool IsPlayerUnlock(int playerNo) {
		// Player 1 is always unlocked, which matches the default of 1 in GetCurrentPlayerNo.
		if(PlayerPrefs.GetString("PlayerIsPlayer" + playerNo + "Unlock") == "true" || playerNo == 1) {
			return true;
		} else {
			return false;
		}
	}
}
