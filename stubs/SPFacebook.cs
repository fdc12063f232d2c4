// Stand-in for the Facebook SDK wrapper (SPFacebook and its FB_* types): no network. Sign-in
// succeeds with a plain stand-in account that has three friends; a profile picture is a blank
// texture of the size asked; an invite with no recipients goes to the account's friends and its
// result arrives in a later frame, as from a dialog; a feed post is logged. Each dialog (sign-in,
// invite, feed post) takes the focus from the game while it is open, and gives it back on closing.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum FB_ProfileImageSize { square, large }

public class FB_Result
{
    public string Error;
}

public class FB_AppRequestResult : FB_Result
{
    public bool IsSucceeded;
    public string ReuqestId;
    public List<string> Recipients = new List<string>();
}

public class FB_UserInfo
{
    readonly Dictionary<FB_ProfileImageSize, Texture2D> images = new Dictionary<FB_ProfileImageSize, Texture2D>();

    public void LoadProfileImage(FB_ProfileImageSize size)
    {
        int side = size == FB_ProfileImageSize.square ? 50 : 200;
        images[size] = new Texture2D(side, side);
    }

    public Texture2D GetProfileImage(FB_ProfileImageSize size)
    {
        images.TryGetValue(size, out Texture2D image);
        return image;
    }
}

public class SPFacebook : MonoBehaviour
{
    public static SPFacebook Instance;
    public static event Action OnInitCompleteAction;
    public static event Action<bool> OnFocusChangedAction;
    public static event Action<FB_Result> OnAuthCompleteAction, OnUserDataRequestCompleteAction, OnFriendsDataRequestCompleteAction;
    public static event Action<FB_AppRequestResult> OnAppRequestCompleteAction;

    public bool IsInited, IsLoggedIn;
    public FB_UserInfo userInfo;
    public List<FB_UserInfo> friendsList = new List<FB_UserInfo>();
    static readonly string[] friends = { "101", "102", "103" };
    int requests;

    void Awake() { Instance = this; }

    public void Init()
    {
        if (IsInited) return;
        IsInited = true;
        OnInitCompleteAction?.Invoke();
    }

    public void Login()
    {
        OnFocusChangedAction?.Invoke(false);
        IsLoggedIn = true;
        Debug.Log("Facebook: signed in");
        OnFocusChangedAction?.Invoke(true);
        OnAuthCompleteAction?.Invoke(new FB_Result());
    }

    public void Logout()
    {
        IsLoggedIn = false;
        userInfo = null;
        friendsList.Clear();
        Debug.Log("Facebook: signed out");
    }

    public void LoadUserData()
    {
        userInfo = new FB_UserInfo();
        OnUserDataRequestCompleteAction?.Invoke(new FB_Result());
    }

    public void LoadFrientdsInfo(int limit)
    {
        friendsList.Clear();
        for (int i = 0; i < Math.Min(limit, friends.Length); i++) friendsList.Add(new FB_UserInfo());
        OnFriendsDataRequestCompleteAction?.Invoke(new FB_Result());
    }

    public void SendInvite(string title, string message, string recipients)
    {
        OnFocusChangedAction?.Invoke(false);
        StartCoroutine(InviteDialog(recipients));
    }

    IEnumerator InviteDialog(string recipients)
    {
        yield return null;
        var result = new FB_AppRequestResult { IsSucceeded = true, ReuqestId = "request" + ++requests };
        result.Recipients.AddRange(recipients != "" ? recipients.Split(',') : friends);
        OnFocusChangedAction?.Invoke(true);
        OnAppRequestCompleteAction?.Invoke(result);
    }

    public void FeedShare(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string actionName, string actionLink, string reference)
    {
        OnFocusChangedAction?.Invoke(false);
        Debug.Log("Facebook: feed post " + linkName + " " + link + " \"" + linkCaption + "\"");
        OnFocusChangedAction?.Invoke(true);
    }

    internal static void Reset()
    {
        Instance = null;
        OnInitCompleteAction = null;
        OnFocusChangedAction = null;
        OnAuthCompleteAction = OnUserDataRequestCompleteAction = OnFriendsDataRequestCompleteAction = null;
        OnAppRequestCompleteAction = null;
    }
}
