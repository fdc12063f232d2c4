/*
 * Wraps an SPFacebook component for sign-in, profile and friends data, invites and feed sharing,
 * and passes successful results on to JAllCalls. Awake sets the static instance and adds
 * SPFacebook to the same object if it is missing, and Start subscribes to the init and focus
 * events before calling Init. Each request adds its handler to the matching static SPFacebook
 * event, and the data and invite handlers remove themselves when they run. Calls that need a login
 * fall back to SignIn, which re-runs initialization when SPFacebook is not yet inited.
 */
using UnityEngine;
using UnityEngine.UI;

public class JFacebook : MonoBehaviour
{
	public static JFacebook instance;
	private bool IsAuthenticated = false;
	private bool IsUserInfoLoaded = false;

	[HideInInspector]
	public Image fbUserImage;
	[HideInInspector]
	public Sprite _UserProfileImage;
	private bool IsFriendsInfoLoaded = false;

	private string title = "Hello";
	private string message = "Play with me";

	private string status = "Ready";
	
	protected string Status
	{
		get { return this.status; }
		set { this.status = value; }
	}

	protected Texture2D LastResponseTexture
	{
		get;  set;
	}
	
	private string lastResponse = string.Empty;
	protected string LastResponse
	{
		get { return this.lastResponse; }
		set { this.lastResponse = value; }
	}

	/// <summary>
	/// Runs before Start, so SPFacebook exists on this object by the time Start uses
	/// SPFacebook.Instance.
	/// </summary>
	private void Awake()
	{
		instance = this;
		if (!GetComponent<SPFacebook>()) {
			gameObject.AddComponent<SPFacebook>();
		}
	}

	void Start()
	{
		SPFacebook.OnInitCompleteAction += this.OnInit;
		SPFacebook.OnFocusChangedAction += this.OnFocusChanged;
		SPFacebook.Instance.Init();
	}

	public void SignIn()
	{
		if (SPFacebook.Instance.IsInited)
		{
			// Removed before it is added, so repeated sign-ins keep one handler and one auth result
			// runs OnAuth once.
			SPFacebook.OnAuthCompleteAction -= this.OnAuth;
			SPFacebook.OnAuthCompleteAction += this.OnAuth;
			SPFacebook.Instance.Login();
		}
		else
		{
			this.OnInit();
		}
	}

	public void SignOut()
	{
		SPFacebook.Instance.Logout();
	}

	public bool IsConnectedWithFacebook()
	{
		return SPFacebook.Instance.IsLoggedIn;
	}

	/// <summary>
	/// When logged out this only starts a sign-in, and the caller must request the data again after
	/// logging in.
	/// </summary>
	public void LoadUserData()
	{
		if (SPFacebook.Instance.IsLoggedIn)
		{
			SPFacebook.OnUserDataRequestCompleteAction += this.OnUserDataLoaded;
			SPFacebook.Instance.LoadUserData();
		} else {
			SignIn();
		}
	}
	
	public void LoadFriendsInfo(int limit)
	{
		if (SPFacebook.Instance.IsLoggedIn)
		{
			SPFacebook.OnFriendsDataRequestCompleteAction += this.OnFriendsDataLoaded;
			SPFacebook.Instance.LoadFrientdsInfo(limit);
		}
		else {
			SignIn();
		}
	}

	public void GetFriendsList()
	{
		foreach (FB_UserInfo info in SPFacebook.Instance.friendsList)
		{
		}
	}

	void Update()
	{
	}

	#region Callbacks

	/// <summary>
	/// Serves both as the init-complete handler and as SignIn's fallback. It does nothing when
	/// already logged in and otherwise asks SPFacebook to initialize again.
	/// </summary>
	public void OnInit()
	{
		if (SPFacebook.Instance.IsLoggedIn)
		{
		}
		else
		{
			SPFacebook.Instance.Init();
		}
	}

	/// <summary>
	/// Not removed after it runs. SignIn removes and re-adds it, so a sign-in result reaches
	/// JAllCalls only when the login actually succeeded.
	/// </summary>
	void OnAuth(FB_Result result)
	{
		if (SPFacebook.Instance.IsLoggedIn)
		{
			IsAuthenticated = true;
			if(JAllCalls.instance){
				JAllCalls.instance.CallBackSignInFacebook();
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// A time scale of 0 stops scaled game time while the app is out of focus, and 1 restores
	/// normal speed.
	/// </summary>
	void OnFocusChanged(bool focus)
	{
		if (!focus){
			Time.timeScale = 0;
		}
		else {
			Time.timeScale = 1;
		}
	}
	
	#endregion

	private void OnUserDataLoaded(FB_Result result)
	{
		SPFacebook.OnUserDataRequestCompleteAction -= this.OnUserDataLoaded;

		// A null Error counts as success, so the flag is set and the image is requested.
		if (result.Error == null)
		{
			IsUserInfoLoaded = true;
			// The square image is requested, then read and converted.
			SPFacebook.Instance.userInfo.LoadProfileImage(FB_ProfileImageSize.square);
			ConvertTextureToSprite (SPFacebook.Instance.userInfo.GetProfileImage(FB_ProfileImageSize.square), out _UserProfileImage);

		}
		else
		{
			Debug.Log ("Opps, user data load failed, something was wrong");
		}
	}
	
	/// <summary>
	/// Starts a square profile image load for every friend, then marks friends as loaded. Failures
	/// only log.
	/// </summary>
	private void OnFriendsDataLoaded(FB_Result res)
	{
		SPFacebook.OnFriendsDataRequestCompleteAction -= this.OnFriendsDataLoaded;
		
		if (res.Error == null)
		{
			foreach (FB_UserInfo info in SPFacebook.Instance.friendsList)
			{
				info.LoadProfileImage(FB_ProfileImageSize.square);
			}
			IsFriendsInfoLoaded = true;
		}
		else
		{
			Debug.Log ("Opps, friends data load failed, something was wrong");
		}
	}

	#region Invite
	
	public void InviteToPlayTheGame()
	{
		string recipients = string.Empty;
		SPFacebook.Instance.SendInvite(title, message, recipients);
		
		SPFacebook.OnAppRequestCompleteAction += this.OnAppRequestCompleteAction;
	}
	
	private void OnAppRequestCompleteAction(FB_AppRequestResult result)
	{
		if (result.IsSucceeded)
		{
			Debug.Log ("App request succeeded");
			Debug.Log ("ReuqetsId: "+result.ReuqestId);

			// JAllCalls is called once for each recipient, so an invite sent to three people
			// triggers three callbacks.
			foreach (string s in result.Recipients)
			{
				if(JAllCalls.instance){
					JAllCalls.instance.CallBackOnInviteSucc();
				}
			}
		}
		else
		{
		}
		
		// Removed whether or not the request succeeded, so each invite gets one result.
		SPFacebook.OnAppRequestCompleteAction -= this.OnAppRequestCompleteAction;
	}
	
	#endregion


	/// <summary>
	/// The rect covers the whole texture and the pivot is its centre. A 50×50 image gives the rect
	/// (0, 0, 50, 50).
	/// </summary>
	void ConvertTextureToSprite(Texture2D fromTexture, out Sprite toSprite)
	{
		Rect rect = new Rect(0.0f, 0.0f, fromTexture.width, fromTexture.height);
		Vector2 pivot = new Vector2(0.5f, 0.5f);
		toSprite = Sprite.Create(fromTexture, rect, pivot);		
	}

	#region Hardcoded

	public void PostMsg()
	{
		if (IsConnectedWithFacebook ()) {
			PostWithAuthCheck ();
		}else {
			SignIn();
		}
	}

	
	public void PostWithAuthCheck()
	{
		SPFacebook facebook = SPFacebook.Instance;
		// Builds a store page link from the app's bundle identifier and shares it with the product
		// and company names.
		string url = "https://play.google.com/store/apps/details?id="+Application.identifier;
		facebook.FeedShare(string.Empty, url, Application.productName, "I thought up a witty tagline about this Game ", "Best #androidgames by "+Application.companyName, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	public void OnShareNative()
	{
	}

	#endregion


}
