/*
 * Syncs the player's save with a server copy keyed by a Facebook id. CheckRestoreFB sends a load
 * request through BMain and retries on a null response. If the server has no copy, or the copy
 * carries this device's leaderboard id, it uploads local data without asking. Otherwise it shows
 * both summaries in PopupManager's confirm popup and restores or uploads as the player chooses.
 * Upload and Restore use the same six section keys, and "syncfb" is set after any restore or a
 * successful upload.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SyncData;
using UnityEngine;

/// <summary>
/// Cloud save under the Facebook id: the server copy holds each save section encrypted, as the
/// Set...FromJson methods read them, beside its SaveCompare summary.
/// </summary>
public class SyncDataManager : MonoBehaviour
{
    public static SyncDataManager Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Set once this device has synced with a Facebook account, by restoring or by uploading.
    /// </summary>
    public bool HaveUEverSyncFBBefore
    {
        get { return PlayerPrefs.GetInt("syncfb", 0) == 1; }
    }

    /// <summary>
    /// Loads the server copy for fbId, trying up to retry times. A copy from another device is
    /// offered to the player: taking it restores it and the callback gets true; otherwise this
    /// device's data is uploaded and the callback gets false. showPopup tells the player when the
    /// server cannot be reached.
    /// </summary>
    public void CheckRestoreFB(Action<bool> callback, string fbId, bool showPopup, int retry)
    {
        BMain.Instance.Send<LoadResponse>("sync", new LoadRequest { id = fbId, deviceType = Device }, response =>
        {
            if (response == null)
            {
                // retry counts total attempts: 3 gives the first send plus two resends, while 1 or
                // 0 gives up after the first null response.
                if (retry > 1)
                {
                    CheckRestoreFB(callback, fbId, showPopup, retry - 1);
                }
                else
                {
                    if (showPopup)
                    {
                        PopupManager.Instance.Show(string.Empty, "Can't connect to server", PopupType.Inform, "OK", string.Empty, ok => { });
                    }
                    // The callback gets false on failure too, the same value it gets after an
                    // upload.
                    callback(false);
                }
                return;
            }
            // With no server data, the empty SaveCompare is never read, because the next condition
            // tests response.data first.
            SaveCompare server = response.data == null ? new SaveCompare() : JObject.Parse(response.data.data)["compare"].ToObject<SaveCompare>();
            // A matching device id means the server copy came from this device, so local data is
            // taken as newer and pushed up.
            if (response.data == null || server.deviceId == Static.GetMyIdLeaderboard())
            {
                Upload(fbId);
                callback(false);
                return;
            }
            // Only level, hard level, gold, crystals and ship count are shown; upgrade total and
            // sync time are not.
            string message = "Saved data: " + Describe(server) + "\nThis device: " + Describe(Compare()) + "\nLoad the saved data?";
            PopupManager.Instance.Show("Cloud save", message, PopupType.Confirm, "Load", "Keep", useServer =>
            {
                if (useServer)
                {
                    // The whole stored JSON is passed on, but Restore reads only keys "00" to
                    // "05".
                    Restore(response.data.data);
                }
                else
                {
                    Upload(fbId);
                }
                callback(useServer);
            });
        });
    }

    void Upload(string fbId)
    {
        DataKeeper dataKeeper = GameData.Instance.dataKeeper;
        // Each section is encrypted on its own, while "compare" stays plain JSON so CheckRestoreFB
        // can read it without decrypting; the section keys must match those in Restore.
        var data = new JObject
        {
            ["compare"] = JObject.FromObject(Compare()),
            ["00"] = Static.Encrypt(dataKeeper.GetPlayerDataJson()),
            ["01"] = Static.Encrypt(dataKeeper.GetPlayerShipJson()),
            ["02"] = Static.Encrypt(dataKeeper.GetPlayerProgressJson()),
            ["03"] = Static.Encrypt(dataKeeper.GetPlayerInappJson()),
            ["04"] = Static.Encrypt(dataKeeper.GetTrackingJson()),
            ["05"] = Static.Encrypt(dataKeeper.GetPilotTrainingJson())
        };
        SaveRequest request = new SaveRequest { data = new SaveData(fbId, data.ToString(Formatting.None)), deviceType = Device };
        BMain.Instance.Send<SaveResponse>("sync", request, response =>
        {
            if (response != null)
            {
                // The flag is set only on a non-null response; a failed upload leaves
                // HaveUEverSyncFBBefore unchanged and is not retried.
                PlayerPrefs.SetInt("syncfb", 1);
            }
        });
    }

    void Restore(string json)
    {
        JObject data = JObject.Parse(json);
        DataKeeper dataKeeper = GameData.Instance.dataKeeper;
        dataKeeper.SetPlayerDataFromJson((string)data["00"]);
        dataKeeper.SetPlayerShipFromJson((string)data["01"]);
        dataKeeper.SetPlayerProgressFromJson((string)data["02"]);
        dataKeeper.SetPlayerInappFromJson((string)data["03"]);
        dataKeeper.SetTrackingFromJson((string)data["04"]);
        dataKeeper.SetPilotTrainingFromJson((string)data["05"]);
        // Persists only after all six sections are set.
        dataKeeper.SaveAllData();
        PlayerPrefs.SetInt("syncfb", 1);
    }

    SaveCompare Compare()
    {
        DataKeeper dataKeeper = GameData.Instance.dataKeeper;
        // deviceId here is what CheckRestoreFB compares to decide whether to ask the player.
        return new SaveCompare
        {
            maxCampainLevel = dataKeeper.GetLevelMaxCurrent(false),
            maxCampainHardLevel = dataKeeper.GetLevelMaxCurrent(true),
            gold = dataKeeper.Gold,
            crystal = dataKeeper.Crystal,
            shipUnlockedCount = dataKeeper.GetShipCount(),
            totalShipUpgradeLevel = dataKeeper.GetTotalShipUpgradeLevels(),
            syncTime = Static.CurrentTimeInSecond,
            deviceId = Static.GetMyIdLeaderboard()
        };
    }

    static string Describe(SaveCompare save)
    {
        return string.Format("level {0}, hard level {1}, {2} gold, {3} crystals, {4} ships", save.maxCampainLevel, save.maxCampainHardLevel, save.gold, save.crystal, save.shipUnlockedCount);
    }

    SyncData.DeviceType Device
    {
        // Every platform other than the iPhone player, the editor included, reports Android.
        get { return Application.platform == RuntimePlatform.IPhonePlayer ? SyncData.DeviceType.IOS : SyncData.DeviceType.Android; }
    }
}
