/*
 * Plays a timed, full-screen ad view and reports through a callback whether it ran to the end.
 * ShowAds resets the timer and visuals and starts the audio. Update then counts down in unscaled
 * time and calls AdsFinished at zero, which tweens the close controls into their finished look.
 * Calling CloseAds before that point only pauses the view and opens a confirm dialog, whose
 * buttons either close the ad or resume it. While this object is enabled the main camera is
 * switched off, and the sound preference is stored in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class AdsSceneController : MonoBehaviour
{
    [SerializeField] Text timeText;
    [SerializeField] Text informText;
    [SerializeField] Image xButtonImage;
    [SerializeField] Image closeButtonImage;
    [SerializeField] Image btnSoundImage;
    [SerializeField] Color green;
    [SerializeField] Color white;
    [SerializeField] Color lightBlack;
    [SerializeField] RectTransform timeTextBG;
    [SerializeField] Animator adsAnimator;
    [SerializeField] GameObject confirmDialog;
    [SerializeField] AudioSource audioSource;
    [SerializeField] Sprite soundOnSprite;
    [SerializeField] Sprite soundOffSprite;

    /// <summary>
    /// Timer background size while counting; the finish coroutine shrinks it from this to 64x64.
    /// </summary>
    private readonly Vector2 timeTextBGDefaultSize = new Vector2(160, 64);
    private readonly float defaultAdsTime = 30;
    private float adsTime = 30;
    private bool adsShowing;
    private bool adsFinished;
    /// <summary>
    /// pausing stops the countdown, while adsPausing marks a pause made by the confirm dialog.
    /// </summary>
    private bool pausing;
    private bool adsPausing;
    private Camera mainCamera;

    private bool adsSoundOn = true;

    string informStr = "Please wait while\nwe’re preparing your reward";

    System.Action<bool> closeAdsCallBack;

    private void Start()
    {
        // A missing key reads as 1, so sound starts on.
        adsSoundOn = PlayerPrefs.GetInt("adssoundon", 1) == 1;
        btnSoundImage.sprite = adsSoundOn ? soundOnSprite : soundOffSprite;
        audioSource.mute = !adsSoundOn;
    }
    private void OnApplicationPause(bool pause)
    {
        // While the confirm dialog is open, app pause and resume are ignored, so returning to the
        // app does not restart the animation or audio behind the dialog.
        if (!adsPausing)
        {
            if (pause)
            {
                pausing = true;
                adsAnimator.SetFloat("Speed", 0);
                audioSource.Pause();
            }
            else
            {
                pausing = false;
                adsAnimator.SetFloat("Speed", 1);
                audioSource.UnPause();

            }
        }
    }

    private void OnEnable()
    {
        // The camera is cached so OnDisable re-enables the same one it disabled.
        mainCamera = Camera.main;
        mainCamera.enabled = false;

    }
    private void OnDisable()
    {
        if (mainCamera)
        {
            mainCamera.enabled = true;
        }
    }


    void Update()
    {
        if(!adsFinished && adsShowing && !pausing)
        {
            adsTime -= Time.unscaledDeltaTime;
            // The "00" format rounds, so 29.6 seconds shows as "30s".
            timeText.text = adsTime.ToString("00") + "s";
            // AdsFinished sets adsFinished, which stops further ticks, so it runs once per
            // showing.
            if (adsTime <= 0)
            {
                AdsFinished();
            }
        }
    }

    public void ShowAds(System.Action<bool> callBack)
    {
        closeAdsCallBack = callBack;
        // Undoes the finished-state visuals left by a previous showing.
        timeTextBG.sizeDelta = timeTextBGDefaultSize;
        xButtonImage.color = lightBlack;
        closeButtonImage.color = white;
        adsTime = defaultAdsTime;
        timeText.text = adsTime.ToString("00") + "s";
        adsShowing = true;
        adsFinished = false;
        pausing = false;
        adsPausing = false;
        confirmDialog.SetActive(false);
        gameObject.SetActive(true);


        informText.text = string.Empty;
        audioSource.Play();
    }
    public void CloseAds()
    {
        if (adsFinished)
        {
            adsShowing = false;
            // The callback gets true on this branch, before the view hides itself.
            closeAdsCallBack(adsFinished);
            adsFinished = false;
            gameObject.SetActive(false);
            adsAnimator.SetFloat("Speed", 1);
            audioSource.Stop();
        }
        else
        {
            // An early close does not end the ad; it freezes the countdown, animation and audio
            // until a dialog button is pressed.
            adsPausing = true;
            pausing = true;
            adsAnimator.SetFloat("Speed", 0);
            confirmDialog.SetActive(true);
            audioSource.Pause();
        }
    }
    public void AdsFinished()
    {
        adsFinished = true;
        StartCoroutine(CloseButtonTurnGreen());
    }
    IEnumerator CloseButtonTurnGreen()
    {
        float currentTime = 0;
        float time = 0.25f;
        Color xButtonStartColor = xButtonImage.color;
        Color closeButtonStartColor = closeButtonImage.color;
        Vector2 timeTextBGFinishedSize = new Vector2(64, 64);
        timeText.text = string.Empty;
        do
        {
            // The value a rises from 0 toward 1 over 0.25 s. At 60 fps that is about 16 frames.
            // The loop also ends early if the ad is closed, and the lines after it snap to the
            // final values either way.
            float a = currentTime / time;
            xButtonImage.color = Color.Lerp(xButtonStartColor, white, a);
            closeButtonImage.color = Color.Lerp(closeButtonStartColor, green, a);
            timeTextBG.sizeDelta = Vector2.Lerp(timeTextBGDefaultSize, timeTextBGFinishedSize, a);
            currentTime += Time.unscaledDeltaTime;
            yield return null;
        } while (currentTime <= time && adsShowing);
        xButtonImage.color = white;
        closeButtonImage.color = green;
        timeTextBG.sizeDelta = timeTextBGFinishedSize;
    }

    public void DialogCloseVideo()
    {
        adsPausing = false;
        adsShowing = false;
        // The countdown is frozen while the dialog is open, so this reports the adsFinished value
        // at that moment, normally false.
        closeAdsCallBack(adsFinished);
        adsFinished = false;
        confirmDialog.SetActive(false);
        gameObject.SetActive(false);
        audioSource.Stop();
    }

    public void DialogKeepWatching()
    {
        adsPausing = false;
        pausing = false;

        adsAnimator.SetFloat("Speed", 1);
        confirmDialog.SetActive(false);
        audioSource.UnPause();
    }

    IEnumerator ShowInformText()
    {
        char[] chars = informStr.ToCharArray();
        informText.text = string.Empty;
        yield return new WaitForSecondsRealtime(0.75f);
        for (int i = 0; i < chars.Length; i++)
        {
            yield return new WaitForSecondsRealtime(0.02f);
            informText.text += chars[i];
        }
    }

    public void SoundOnOff()
    {
        adsSoundOn = !adsSoundOn;
        // Stored as 1 or 0 to match the read in Start.
        PlayerPrefs.SetInt("adssoundon", adsSoundOn?1:0);
        btnSoundImage.sprite = adsSoundOn ? soundOnSprite : soundOffSprite;
        audioSource.mute = !adsSoundOn;
    }
}
