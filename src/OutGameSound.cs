/*
 * Plays the menu-side sound effects and the home music through SoundManager, with one serialized
 * clip per event so UI code calls a named method instead of handling clips. A single instance
 * survives scene loads and is reached through the static Instance property. Each method only picks
 * a clip and forwards it, so all playback, fading and stopping behavior comes from SoundManager.
 */
using UnityEngine;

/// <summary>
/// Script sound ở màn Main và sự kiện trong Main
/// </summary>
public class OutGameSound : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake and null until then, so callers that run before that object wakes get
    /// null from Instance.
    /// </summary>
    private static OutGameSound instance;
    public static OutGameSound Instance
    {
        get
        {
            return instance;
        }
    }

    // sound sử dụng ở mọi scene
    [SerializeField]
    AudioClip effBtnClick;
    // sound track home
    [SerializeField]
    AudioClip trackHome;

    [SerializeField]
    AudioClip upgrade;

    [SerializeField]
    AudioClip upgrade_fail;

    [SerializeField]
    AudioClip effChangeScreen;

    [SerializeField]
    AudioClip gachaSound;

    [SerializeField]
    AudioClip gachax5Sound;

    [SerializeField]
    AudioClip evolveSound;

    [SerializeField]
    AudioClip unlockSound;

    [SerializeField]
    AudioClip purchaseSuccessful;

    [SerializeField]
    AudioClip buttonPlayHome;

    [SerializeField]
    AudioClip buttonBack;

    [SerializeField]
    AudioClip claimCoinReward;

    [SerializeField]
    AudioClip claimGemReward;

    [SerializeField] 
    AudioClip btnNext;

    /// <summary>
    /// The first copy to wake becomes the shared instance and is kept across scene loads. Any later
    /// copy, such as one placed again in a reloaded scene, destroys its own GameObject and returns
    /// before it can overwrite instance.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void PlaySoundClickButton()
    {
        // Passes 0.5 as the first numeric argument, where the other effects pass 1.
        SoundManager.Instance.PlaySound(effBtnClick, 0.5f, 1f);
    }

    public void PlaySoundGacha(bool x5)
    {
        if (x5)
            SoundManager.Instance.PlaySound(gachax5Sound, 1f, 1f);
        else
            SoundManager.Instance.PlaySound(gachaSound, 1f, 1f);
    }

    /// <summary>
    /// Must get the same flag that was given to PlaySoundGacha, because each flag value maps to a
    /// different clip and only that clip is stopped.
    /// </summary>
    public void StopSoundGacha(bool x5)
    {
        if (x5)
            SoundManager.Instance.StopSound(gachax5Sound);
        else
            SoundManager.Instance.StopSound(gachaSound);
    }

    public void PlayEffectUpgrade(bool success = true)
    {
        if (success)
            SoundManager.Instance.PlaySound(upgrade, 1.0f, 1f);
        else
            SoundManager.Instance.PlaySound(upgrade_fail, 1.0f, 1f);
    }

    /// <summary>
    /// Reuses the click clip; the evolveSound clip is played by PlayEvolveSound instead.
    /// </summary>
    public void PlayEffectEvolve()
    {
        PlaySoundClickButton();
    }

    public void PlayFadeInBgMusicsHome()
    {
        SoundManager.Instance.FadeInMusic(trackHome, 1.0f);
    }

    public void PlaySoundTrackHome()
    {
        SoundManager.Instance.PlayMusic(trackHome, 0.4f, 1f, true);
    }
    public void StopSoundTrackHome()
    {
        SoundManager.Instance.StopMusic(trackHome);
    }
    public void FadeOutBgMusicsHome()
    {
        SoundManager.Instance.FadeOutMusic(trackHome, 0.9f, null);
    }
    // change màn
    public void PlayEffChangeScreen()
    {
        SoundManager.Instance.PlaySound(effChangeScreen, 1f, 1f);
    }
    public void StopAllSound()
    {
        SoundManager.Instance.StopAllSoundAndMusic();
    }

    public void PlayEvolveSound()
    {
        SoundManager.Instance.PlaySound(evolveSound, 1f, 1f);
    }
    
    public void PlayUnlockSound()
    {
        SoundManager.Instance.PlaySound(unlockSound, 1f, 1f);
    }
    public void PlayButtonBackSound()
    {
        SoundManager.Instance.PlaySound(buttonBack, 1f, 1f);
    }
    
    public void PlayButtonPlayHome()
    {
        SoundManager.Instance.PlaySound(buttonPlayHome, 1f, 1f);
    }

    public void PlaySoundClaimCoin()
    {
        SoundManager.Instance.PlaySound(claimCoinReward, 1f, 1f);
    }
    
    public void PlaySoundClaimGem()
    {
        SoundManager.Instance.PlaySound(claimGemReward, 1f, 1f);
    }

    public void PurchaseSuccessful()
    {
        SoundManager.Instance.PlaySound(purchaseSuccessful, 1f, 1f);
    }

    public void PlayNextButtonSound()
    {
        SoundManager.Instance.PlaySound(btnNext, 1, 1f);
    }
}
