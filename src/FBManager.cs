using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using UnityEngine.Networking;

/// <summary>
/// A singleton that survives scene loads. It handles Facebook login, the cached name and ID,
/// friends and avatars.
/// </summary>
public class FBManager : MonoBehaviour
{

	static FBManager instance;
	public static FBManager Instance { get { return instance; } }

	[SerializeField]
	private Sprite myAvatar;
	private string myName = string.Empty;
	private string myId = string.Empty;

    public bool isLoggedIn
    {
        get
        {
            return Facebook.Unity.FB.IsLoggedIn;
        }
    }

    public string myFacebookId
    {
        get
        {
            return myId;
        }
    }

	void Awake()
	{
		// A later copy destroys itself, so only the first instance is kept. Instance stays null
		// until an Awake has run.
		if (instance)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}

	void Start()
	{
		
	}

	/// <summary>
	/// The SDK is set up on focus rather than in Start. Each regained focus either refreshes
	/// friends or starts FB.Init.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		if(focus)
		{
			if (FB.IsInitialized)
			{
				Debug.Log("Initialized the Facebook SDK");
				FB.ActivateApp();
				if (FB.IsLoggedIn)
				{
					GetFriendsInfo();
				}
				else
				{
					Debug.Log("FB NOT Logged in during Init");
				}
			}
			else
			{
				FB.Init(InitCallback, OnHideUnity);
			}
		}
	}

	private void InitCallback()
	{
		if (FB.IsInitialized)
		{
			Debug.Log("Initialized the Facebook SDK");
			FB.ActivateApp();

			// The cached name and ID are restored only when both are non-empty. Logout clears
			// both, so the cache is skipped after a logout.
			if (PlayerPrefs.GetString("fbid", string.Empty) != string.Empty && PlayerPrefs.GetString("fbname", string.Empty) != string.Empty)
			{
				myName = PlayerPrefs.GetString("fbname");
				myId = PlayerPrefs.GetString("fbid");
			}

			if (FB.IsLoggedIn)
			{
				// refresh true forces a Graph call even when a cached name exists.
				GetUserName(null, true);		
				GetFriendsInfo();
			}
			else
			{
				Debug.Log("FB NOT Logged in during Init");
			}
		}
		else
		{
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	/// <summary>
	/// The game is paused while the SDK covers it and resumed at speed 1. Any other time scale in
	/// use before is not restored.
	/// </summary>
	private void OnHideUnity(bool isGameShown)
	{
		if (!isGameShown)
		{
			// Pause the game
			Time.timeScale = 0;
		}
		else
		{
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}

	void AutoLogin()
	{
		var perms = new List<string>() { "public_profile", "email" };
		FB.LogInWithReadPermissions(perms, result =>
		{
			if (FB.IsLoggedIn)
			{
				GetUserName(null, true);
			}
		});
	}

	Action<bool> loginDone;

	/// <summary>
	/// The action receives true after a successful login and false otherwise.
	/// </summary>
	public void Login(Action<bool> action)
	{
		var perms = new List<string>() { "public_profile", "email" };
		FB.LogInWithReadPermissions(perms, AuthCallback);
		loginDone = action;
	}

	/// <summary>
	/// Clears all three cached keys and the name, ID and avatar in memory, so the next
	/// InitCallback keeps the name and ID empty.
	/// </summary>
	public void Logout()
	{
		FB.LogOut();
		myName = string.Empty;
		myId = string.Empty;
		myAvatar = null;
		PlayerPrefs.SetString("fbname", string.Empty);
		PlayerPrefs.SetString("fbid", string.Empty);
		PlayerPrefs.SetString("fbid_leaderboard", string.Empty);
		UINavigatorController.instance.SetAvatar(string.Empty);
		EventDispatcher.Instance.PostEvent(EventID.LOGOUT_FB_SUCCESS);
	}

	/// <summary>
	/// The leaderboard ID, avatar, "fbid" and myId are stored before loginDone runs, so the
	/// callback already sees the new ID.
	/// </summary>
	private void AuthCallback(ILoginResult result)
	{
		if (FB.IsLoggedIn)
		{
			// AccessToken class will have session details
			AccessToken aToken = AccessToken.CurrentAccessToken;

			Debug.Log("FB Id: " + aToken.UserId);

			// đồng bộ id xuống leaderboard
			BMain.Instance.TransferIdLeaderboard(aToken.UserId);
			UINavigatorController.instance.SetAvatar(aToken.UserId);
			PlayerPrefs.SetString("fbid_leaderboard", aToken.UserId);


			GetFriendsInfo();

			PlayerPrefs.SetString("fbid", aToken.UserId);
			myId = aToken.UserId;

			loginDone.Invoke(true);
			// Cloud restore is offered only if this device has never synced with Facebook. If
			// server data is used, the scene restarts to load it.
			if(!SyncDataManager.Instance.HaveUEverSyncFBBefore) {
				SyncDataManager.Instance.CheckRestoreFB((bool useServerData) => {
					if(useServerData) {
						FaderScene.Instance.RestartScene();
					}
				}, aToken.UserId, false, 3);
			}  

			// The name is stored through dataKeeper and in memory here, not in PlayerPrefs. A failed
			// request stores nothing.
			FB.API("me?field=name", HttpMethod.GET, rs =>
			{
				if (rs.ResultDictionary == null || !rs.ResultDictionary.ContainsKey("name"))
				{
					return;
				}
				string name = rs.ResultDictionary["name"].ToString();
				myName = name;
				GameData.Instance.dataKeeper.SetPlayerFbName(name);
			});
		}
		else
		{
			Debug.Log("User cancelled login");
			loginDone.Invoke(false);
		}
	}

	public void GetFriendsInfo()
	{
		Debug.Log("_____Get info GetFriendsInfo");
		// Only one page of at most 100 friends is requested. Later pages are never fetched.
		string fields = "me?fields=id,name,email,friends.limit(100)";
		FB.API(fields, HttpMethod.GET, GetInfoCallback);
	}

	/// <summary>
	/// The name goes to "fbname" and raises SET_INFO_PILOT. Each friend ID is passed to
	/// AddFriendFB, and any duplicates are left to that method.
	/// </summary>
	public void GetInfoCallback(IGraphResult result)
	{
		JSONNode json = JSON.Parse(result.RawResult);

		if (json.NodeHasKey("name"))
		{
			string name = json["name"].Value;
			PlayerPrefs.SetString("fbname", name);
			EventDispatcher.Instance.PostEvent(EventID.SET_INFO_PILOT);
		}

		if (json.NodeHasKey("friends"))
		{
			JSONNode friends = json["friends"];
			if (friends.NodeHasKey("data") && friends["data"].IsArray)
			{
				JSONArray data = friends["data"].AsArray;
				for (int i = 0; i < data.Count; i++)
				{
					JSONNode item = data[i];
					if (item.NodeHasKey("id"))
					{
						string friendId = (string)item["id"];
						// Friend IDs are dropped, not queued, while dataKeeper is null.
						if (GameData.Instance.dataKeeper != null)
						{
							GameData.Instance.dataKeeper.AddFriendFB(friendId);
						}
					}
				}
			}

		}

		Debug.Log("_____Get info callback_____" + result.RawResult);
	}

	/// <summary>
	/// Returns the cached name unless refresh is set. When not logged in or the request fails, the
	/// action is never invoked, so callers must not wait on it.
	/// </summary>
	public void GetUserName(Action<string> action, bool refresh = false)
    {
        if (!refresh && myName != string.Empty)
        {
            action?.Invoke(myName);
            return;
        }

        if (!FB.IsLoggedIn)
        {
            return;
        }

		FB.API("me?field=name", HttpMethod.GET, result =>
		{
			if (result.ResultDictionary == null || !result.ResultDictionary.ContainsKey("name"))
			{
				return;
			}
			// Overwrites the name and ID both in memory and in PlayerPrefs.
			myName = result.ResultDictionary["name"].ToString();
            myId = result.ResultDictionary["id"].ToString();
            action?.Invoke(myName);
			PlayerPrefs.SetString("fbname", myName);
            PlayerPrefs.SetString("fbid", myId);
            EventDispatcher.Instance.PostEvent(EventID.SET_INFO_PILOT);
		});
    }

    /// <summary>
    /// myAvatar can come from the inspector, so that sprite is returned unless refresh is set. When
    /// not logged in or no picture arrives, the action is never called.
    /// </summary>
    public void GetAvatar(Action<Sprite> action, bool refresh = false)
    {
        if (!refresh && myAvatar != null)
        {
            action?.Invoke(myAvatar);
            return;
        }

        if (!FB.IsLoggedIn)
        {
            return;
        }

		FB.API("me/picture?type=large", HttpMethod.GET, result =>
		{
			Texture2D avatar = result.Texture;
			if (avatar == null)
			{
				return;
			}
			// The sprite covers the whole texture with a centred pivot.
			myAvatar = Sprite.Create(avatar, new Rect(0, 0, avatar.width, avatar.height), new Vector2(0.5f, 0.5f));
			action?.Invoke(myAvatar);
		});
    }

	/// <summary>
	/// This is a coroutine and must be run with StartCoroutine. On a network or HTTP error it only
	/// logs, and the action is not invoked.
	/// </summary>
	public IEnumerator GetImage(string url, Action<Sprite> action)
	{
		using (UnityWebRequest www = UnityWebRequestTexture.GetTexture(url))
		{
			yield return www.SendWebRequest();

			if (www.isNetworkError || www.isHttpError)
			{
				Debug.Log(www.error);

			}
			else
			{
				DownloadHandlerTexture texture = (DownloadHandlerTexture)www.downloadHandler;

				Texture2D avatar = texture.texture;
				Sprite sprAvatar = Sprite.Create(avatar, new Rect(0, 0, avatar.width, avatar.height), new Vector2(0.5f, 0.5f));
				action.Invoke(sprAvatar);
			}
		}
	}
}
