using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Persistent host of coroutines and of the game server calls. The server's address comes from
/// the GAME_SERVER_URL setting.
/// </summary>
public class BMain : MonoBehaviour
{
    public static BMain Instance;

    public static string ServerUrl
    {
        get { return Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:47850/"; }
    }

    /// <summary>
    /// The Facebook id once an account is bound, else this device's own id.
    /// </summary>
    public static string MyId
    {
        get
        {
            string fbId = PlayerPrefs.GetString("fbid_leaderboard", string.Empty);
            return fbId == string.Empty ? Static.GetMyIdLeaderboard() : fbId;
        }
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    IEnumerator Start()
    {
        yield return new WaitUntil(() => GameData.Instance.dataKeeper != null);
        RequestLeaderboard(null);
    }

    /// <summary>
    /// Posts request as JSON to the server's path; done gets the answer, or null when the server
    /// cannot be reached.
    /// </summary>
    public void Send<T>(string path, object request, Action<T> done) where T : class
    {
        StartCoroutine(Post(path, request, done));
    }

    IEnumerator Post<T>(string path, object request, Action<T> done) where T : class
    {
        using (UnityWebRequest www = UnityWebRequest.Post(ServerUrl + path, JsonConvert.SerializeObject(request)))
        {
            www.SetRequestHeader("Content-Type", "application/json");
            yield return www.SendWebRequest();
            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
                done(null);
            }
            else
            {
                done(JsonConvert.DeserializeObject<T>(www.downloadHandler.text));
            }
        }
    }

    /// <summary>
    /// The entry this device kept on the leaderboard moves to the Facebook account.
    /// </summary>
    public void TransferIdLeaderboard(string fbId)
    {
        Send<JObject>("transfer", new { id = Static.GetMyIdLeaderboard(), newId = fbId }, result => RequestLeaderboard(null));
    }

    /// <summary>
    /// Sends this player's entry and keeps the global and country lists that come back.
    /// </summary>
    public void RequestLeaderboard(Action done)
    {
        var request = new { id = MyId, country = Application.systemLanguage.ToString(), profile = MyProfile() };
        Send<JObject>("leaderboard", request, result =>
        {
            if (result != null)
            {
                LeaderboardStatic.__LIST_LEADERBOARD_GLOBAL__ = result["global"].ToObject<List<UserProfile>>();
                LeaderboardStatic.__LIST_LEADERBOARD_COUNTRY__ = result["country"].ToObject<List<UserProfile>>();
            }
            done?.Invoke();
        });
    }

    UserProfile MyProfile()
    {
        DataKeeper dataKeeper = GameData.Instance.dataKeeper;
        string fbId = PlayerPrefs.GetString("fbid_leaderboard", string.Empty);
        List<ShipInfo> ships = dataKeeper.GetListShips();
        return new UserProfile
        {
            name = Static.GetNickName(),
            avatar = fbId == string.Empty ? string.Empty : "https://graph.facebook.com/" + fbId + "/picture?type=large",
            stars = dataKeeper.TotalStar.ToString(),
            level = dataKeeper.GetLevelMaxCurrent(false).ToString(),
            level_hard = dataKeeper.GetLevelMaxCurrent(true).ToString(),
            endless = dataKeeper.GetHighestEndlessPassedWave().ToString(),
            lv_gun_upgrade = dataKeeper.GetGunUpgradeLevel(),
            lv_overload = dataKeeper.GetOverloadLevel(),
            lv_shield = dataKeeper.GetShieldLevel(),
            lv_missile = dataKeeper.GetMissileLevel(),
            lv_wealth = dataKeeper.GetWealthLevel(),
            lv_drone = dataKeeper.GetDroneTrainingLevel(),
            ships = ships.Select(s => s.shipId).ToList(),
            list_ship_level = ships.Select(s => s.level).ToList(),
            list_ship_evolve = ships.Select(s => s.evolve).ToList()
        };
    }
}
