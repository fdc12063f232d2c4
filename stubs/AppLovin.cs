// Stand-in for the AppLovin video-ad SDK: no network. A preload makes one ad ready; showing it uses
// it up and reports to the listener object, as the SDK does, by SendMessage("onAppLovinEventReceived").
// Nothing is ready that was not loaded. It logs each ad shown and the banner's state.
using UnityEngine;

public static class AppLovin
{
    static string listener;
    static bool interstitialReady, rewardedReady;

    public static void InitializeSdk() { Debug.Log("AppLovin: initialized"); }
    public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }

    public static void PreloadInterstitial() { interstitialReady = true; }
    public static bool HasPreloadedInterstitial() { return interstitialReady; }

    public static void ShowInterstitial()
    {
        if (!interstitialReady) return;
        interstitialReady = false;
        Debug.Log("AppLovin: interstitial shown");
        Report("HIDDENINTER");
    }

    public static void LoadRewardedInterstitial() { rewardedReady = true; }
    public static bool IsIncentInterstitialReady() { return rewardedReady; }

    public static void ShowRewardedInterstitial()
    {
        if (!rewardedReady) return;
        rewardedReady = false;
        Debug.Log("AppLovin: rewarded video shown");
        Report("REWARDAPPROVEDINFO");
        Report("HIDDENREWARDED");
    }

    public static void ShowAd() { Debug.Log("AppLovin: banner shown"); }
    public static void HideAd() { Debug.Log("AppLovin: banner hidden"); }

    static void Report(string ev)
    {
        GameObject target = GameObject.Find(listener);
        if (target) target.SendMessage("onAppLovinEventReceived", ev);
    }

    internal static void Reset() { listener = null; interstitialReady = rewardedReady = false; }
}
