/*
 * Keeps one persistent object that loads and shows AdMob rewarded video ads and tells a caller
 * whether the player earned the reward. Up to two loaded ads are kept in a queue. Each successful
 * load starts the next request until the queue is full, and each failed load sets a growing delay
 * that later reload attempts wait out. ShowRewardVideoAds plays the oldest loaded ad, or an
 * in-game fake ad when none is ready, and stores the caller's callback. After a real ad closes, a
 * short polling coroutine waits for the reward flag and then calls the callback with true or
 * false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TordeFen;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later copies destroy themselves in Awake.
    /// </summary>
    private static AdsManager instance;
    public static AdsManager Instance {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// True from a show request until the result is delivered by CheckAds, FakeAdsClosed or the
    /// failed-to-show handler.
    /// </summary>
    private bool showingAds = false;
    public bool ShowingAds {
        get
        {
            return showingAds;
        }
    }

    /// <summary>
    /// Only one callback is held, so a new show request replaces any pending one.
    /// </summary>
    private System.Action<bool> videoAdsFinishAction;
    /// <summary>
    /// Set by the reward event, reset on every show, and read by CheckAds after the ad closes.
    /// </summary>
    private bool recieveReward = false;
    /// <summary>
    /// Millisecond time of the last show; CheckAds uses it to choose how long to wait for the
    /// reward.
    /// </summary>
    private long showAdTime = 0;
    private long pauseTime = 0;
    private long lastClickAdsTime = 0;
    private void Awake()
    {
        // If a second copy wakes, for example when a scene holding one is loaded again, it removes
        // itself so Instance keeps pointing at the first.
        if (instance)
        {
            GameObject.Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            pauseTime = Static.CurrentTimeInSecond;
        }
        else
        {
            // After a pause of at least 180 seconds, ads that no longer report IsLoaded are
            // dropped. The loop walks backward so RemoveAt does not shift entries it has not
            // visited yet. A new request starts if there is room and none is pending.
            if (Static.CurrentTimeInSecond - pauseTime >= 60*3)
            {
                for (int i = rewardAds.Count - 1; i >= 0; i--)
                {
                    if (!rewardAds[i].IsLoaded())
                    {
                        rewardAds[i] = null;
                        rewardAds.RemoveAt(i);
                    }
                }
                if (rewardAds.Count < maxAds && !isAdsRequesting)
                {
                    RequestRewardVideo();
                }
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    private void Init()
    {
        // useAdmob is forced on here, so the check below always passes.
        Static.useAdmob = true;
        if (Static.useAdmob)
        {
            InitAdmob();
        }
         
    }

    public bool IsNetworkAvailable
    {
        get
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }

    public void ShowRewardVideoAds(System.Action<bool> action = null, bool checkItFirst = true)
    {
        showingAds = true;
        videoAdsFinishAction = action;
        recieveReward = false;
        // Show ad..............
        if (checkItFirst && isAdsRequesting && rewardAds.Count == 0)
        {
            StartCoroutine(WaitUntilAdsReady());
            return;
        }
        // Reading VideoAdsReady may itself start a request when the queue is short.
        if (VideoAdsReady)
        {
            Debug.Log("Adapter Name: " + rewardAds[0].MediationAdapterClassName());
            // The oldest ad is shown; it stays at index 0 until the closed handler removes it.
            rewardAds[0].Show();
            AnalyticsManager.Instance.AdRewardClick();
        }
        else
        {
            Debug.Log("Show Fake Ad");
            ShowFakeAds();
            AnalyticsManager.Instance.FakeAdClick();
        }
        showAdTime = Static.CurrentTimeInMilisec;
        CrossAdsManager.Instance.HideFloatAds();
    }

    private bool VideoAdsReady 
    {
        get
        {
            return AdmobVideoAdsReady;
        }
    }

    private IEnumerator WaitUntilAdsReady()
    {
        PopupManager.Instance.ShowIndicator(true);
        // Waits up to 5 seconds of unscaled time, so the countdown still runs when timeScale is 0.
        // Afterwards it shows whatever is ready, or falls back to the fake ad.
        float time = 5;
        do
        {
            time -= Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        } while (isAdsRequesting && time > 0);
        PopupManager.Instance.ShowIndicator(false);
        ShowRewardVideoAds(videoAdsFinishAction, false);
    }

    private IEnumerator CheckAds()
    {
        yield return new WaitForSecondsRealtime(0.09f);
        bool checkingAds = true;
        // Grace period is 0.5 s if the ad closed within 5000 ms of being shown, otherwise 1.5 s.
        // For example, a show 3 s before the close gives 0.5 s, which is about ten 0.05 s polls.
        var checkAdsTime = Static.CurrentTimeInMilisec - showAdTime < 5000 ? 0.5f : 1.5f;
        do
        {
            yield return new WaitForSecondsRealtime(0.05f);
            // A reward flag seen at any poll ends the wait with true; otherwise the callback gets
            // false once the budget reaches zero.
            if (recieveReward)
            {
                checkingAds = false;
                if (videoAdsFinishAction != null)
                {
                    videoAdsFinishAction(true);
                }
            }
            else
            {
                checkAdsTime -= 0.05f;
                if (checkAdsTime <= 0)
                {
                    checkingAds = false;
                    if (videoAdsFinishAction != null)
                    {
                        videoAdsFinishAction(false);
                    }
                }
            }
        } while (checkingAds);
        showingAds = false;
    }
     
    [SerializeField]
    private AdsSceneController adsSceneController;
    #region Fake Ads
    /// <summary>
    /// Calls MuteSound/MuteMusic with false while the fake ad runs, and FakeAdsClosed calls them
    /// with true. The real-ad opening and closed handlers use the same pairing.
    /// </summary>
    private void ShowFakeAds()
    {
        adsSceneController.ShowAds(result => { FakeAdsClosed(result); });
        SoundManager.Instance.MuteSound(false);
        SoundManager.Instance.MuteMusic(false);
        CrossAdsManager.Instance.HideFloatAds();
    }

    /// <summary>
    /// Delivers the result at once, unlike the real-ad path, which waits in CheckAds. It then
    /// prunes ads that are no longer loaded and refills the queue.
    /// </summary>
    private void FakeAdsClosed(bool isFinished)
    {
        showingAds = false;
        recieveReward = isFinished;
        if (videoAdsFinishAction != null)
        {
            videoAdsFinishAction(recieveReward);
        }
        SoundManager.Instance.MuteSound(true);
        SoundManager.Instance.MuteMusic(true);
        if (isFinished)
        {
            AnalyticsManager.Instance.FakeAdFinish();
        }
        if (Static.useAdmob)
        {
            for (int i = rewardAds.Count - 1; i >= 0; i--)
            {
                if (!rewardAds[i].IsLoaded())
                {
                    rewardAds[i] = null;
                    rewardAds.RemoveAt(i);
                }
            }
            if (rewardAds.Count < maxAds)
            {
                RequestRewardVideo();
            }
        }
    }
    #endregion

    #region Admob
    #region Init
    private void InitAdmob()
    {
        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);
        RequestRewardVideo();
    }

    /// <summary>
    /// All six handlers are shared by every RewardedAd this class creates, and they tell ads apart
    /// through sender.
    /// </summary>
    private void AddVideoAdsEvent(ref RewardedAd rewardedAd)
    {
        rewardedAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardedAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardedAd.OnAdOpening += HandleRewardedAdOpening;
        rewardedAd.OnAdFailedToShow += HandleRewardedAdFailedToShow;
        rewardedAd.OnUserEarnedReward += HandleRewardBasedVideoRewarded;
        rewardedAd.OnAdClosed += HandleRewardBasedVideoClosed;
    }
    #endregion

    #region Request and Reload Ads
    /// <summary>
    /// Each call makes a fresh RewardedAd, which joins rewardAds only after its load succeeds. An
    /// ad that is still loading is therefore never counted in the queue.
    /// </summary>
    private void RequestRewardVideo()
    {
        isAdsRequesting = true;
        lastRequestTime = Static.CurrentTimeInSecond;
        string adUnitId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
        var rewardAd = new RewardedAd(adUnitId);
        AddVideoAdsEvent(ref rewardAd);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        rewardAd.LoadAd(request);
    }
    List<RewardedAd> rewardAds = new List<RewardedAd>();
    /// <summary>
    /// Number of loaded ads the queue tries to keep ready.
    /// </summary>
    int maxAds = 2;
    bool isAdsRequesting = false;
    /// <summary>
    /// Time in seconds of the last request; together with requestDelay it throttles ReloadAds.
    /// </summary>
    int lastRequestTime;
    int requestDelay;
    /// <summary>
    /// Consecutive load failures, reset to 0 on a successful load.
    /// </summary>
    int requestFailTimes;


    /// <summary>
    /// Requests only when the queue is short and at least requestDelay seconds have passed since
    /// the last request. For example, after two failures the delay is 30, so a call 20 s after the
    /// last request returns without requesting.
    /// </summary>
    private void ReloadAds()
    {
        if (rewardAds.Count < maxAds)
        {
            if(Static.CurrentTimeInSecond - lastRequestTime < requestDelay)
            {
                return;
            }
            RequestRewardVideo();
        }
    }
    #endregion 

    #region Functions
    public bool AdmobVideoAdsReady
    {
        get
        {
            // With fewer than two ads queued, a reload is tried first. An empty queue reports not
            // ready; otherwise the oldest ad's IsLoaded decides.
            if(rewardAds.Count < maxAds)
            {
                ReloadAds();
                if(rewardAds.Count == 0)
                {
                    return false;
                }
            }
            return rewardAds[0].IsLoaded();
        }
    }

    /// <summary>
    /// Only resets the callback and the reward flag; no ad is shown here.
    /// </summary>
    public void ShowAdmobRewardVideoAds(System.Action<bool> action = null)
    {
        videoAdsFinishAction = action;
        recieveReward = false;
    }
    #endregion

    #region Ads Event Handlers
    private void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        Debug.Log("RewardBasedVideoLoaded");
        // sender is the ad that finished loading. Ads are added in load order, so index 0 is the
        // oldest.
        rewardAds.Add((RewardedAd)sender);
        isAdsRequesting = false;
        requestFailTimes = 0;
        requestDelay = 0;
        if(rewardAds.Count < maxAds)
        {
            RequestRewardVideo();
        }
    }

    private void HandleRewardBasedVideoFailedToLoad(object sender, AdErrorEventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
        // ReloadAds runs before requestDelay is raised below, so this retry is checked against the
        // previous delay (0 after a success).
        isAdsRequesting = false;
        ReloadAds();
        requestFailTimes++;
        // Backoff grows with consecutive failures: 15, 30, then 60 seconds, and 90 for the fourth
        // failure and later.
        switch (requestFailTimes)
        {
            case 1:
                requestDelay = 15;
                break;
            case 2:
                requestDelay = 30;
                break;
            case 3:
                requestDelay = 60;
                break;
            default:
                requestDelay = 90;
                break;
        }
    }

    private void HandleRewardedAdOpening(object sender, System.EventArgs args)
    {
        Debug.Log("Ads Opening");
        SoundManager.Instance.MuteSound(false);
        SoundManager.Instance.MuteMusic(false);
    }

    private void HandleRewardedAdFailedToShow(object sender, AdErrorEventArgs args)
    {
        Debug.Log("HandleRewardedAdFailedToShow event received with message: " + args.Message);
        // The ad that failed is dropped, so the next request does not show it again, and this one
        // ends unrewarded.
        rewardAds.Remove((RewardedAd)sender);
        showingAds = false;
        if (videoAdsFinishAction != null)
        {
            videoAdsFinishAction(false);
        }
    }

    private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoClosed event received");
        // Removes the ad at index 0, the one ShowRewardVideoAds played. CheckAds then waits
        // briefly for recieveReward before reporting.
        rewardAds[0] = null;
        rewardAds.RemoveAt(0);
        StartCoroutine(CheckAds());
        // Refills the queue right away, without the requestDelay check.
        RequestRewardVideo();
        SoundManager.Instance.MuteSound(true);
        SoundManager.Instance.MuteMusic(true);
    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
        // Only raises the flag; the callback is fired from CheckAds after the ad closes.
        recieveReward = true;
        AnalyticsManager.Instance.AdRewardFinish();
    }
    #endregion
    #endregion
}
