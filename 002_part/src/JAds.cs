/// <summary>
/// Holds public static strings for ad services, store and channel links, leaderboards and
/// achievements, with no methods; none is const or readonly, so any code can reassign them at run
/// time.
/// </summary>
public class JAds {
    /// <summary>
    /// Ends with a slash, so a file name can be appended directly.
    /// </summary>
    public static string imagePathUrl    = "https://sites.google.com/a/gamestudio.example/game-studio_lab/allurl-mg/";
    public static string xmlUrl = "http://gamestudio.example/mobilegames/datagames/robotfight.xml";
    public static string moreGameUrlAndroid = "https://play.google.com/store/apps/developer?id=Example+Game+Studio";
    /// <summary>
    /// Unity game ids, one per platform.
    /// </summary>
    public static string unityAndroidId = "YOUR_UNITY_ANDROID_GAME_ID";
    public static string unityIOSId = "YOUR_UNITY_IOS_GAME_ID";

    /// <summary>
    /// The Android AdMob app and ad unit ids, mirrored field for field by the iOS block below.
    /// </summary>
    public static string googleAndroidAppId  = "YOUR_ADMOB_ANDROID_APP_ID";
    public static string googleAndroidBannerId = "YOUR_ADMOB_ANDROID_BANNER_ID";
    public static string googleAndroidInterestitialId = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
    public static string googleAndroidRewardedVideoId = "YOUR_ADMOB_ANDROID_REWARDED_VIDEO_ID";

    public static string googleIOSAppId = "YOUR_ADMOB_IOS_APP_ID";
    public static string googleIOSBannerId = "YOUR_ADMOB_IOS_BANNER_ID";
    public static string googleIOSInterestitialId = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";
    public static string googleIOSRewardedVideoId = "YOUR_ADMOB_IOS_REWARDED_VIDEO_ID";
    public static string rateUrlIOS = "";

    /// <summary>
    /// The leaderboard's name and its ID are kept as separate fields.
    /// </summary>
    public static string googleLeaderBoardAndroidName = "leaderboard_best_action_hero";
    public static string googleLeaderBoardAndroidID = "YOUR_LEADERBOARD_ID";
    /// <summary>
    /// Holds ten entries, read by position.
    /// </summary>
    public static string[] googleAchievementIDs = new string[]{"YOUR_ACHIEVEMENT_ID_1","YOUR_ACHIEVEMENT_ID_2","YOUR_ACHIEVEMENT_ID_3","YOUR_ACHIEVEMENT_ID_4","YOUR_ACHIEVEMENT_ID_5","YOUR_ACHIEVEMENT_ID_5","","","",""};
    public static string cloudId = "YOUR_CLOUD_PROJECT_ID";
    public static string youTubeSubUrl = "https://www.youtube.com/channel/YOUR_CHANNEL_ID";
}
