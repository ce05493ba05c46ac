/*
 * Keeps the HUD's parts hidden from Start and lets game code switch them through the static
 * Instance. Timed texts go through ShowFor, which sets and shows a text, then starts a Hide
 * coroutine that turns it off after the given seconds unless the text changed meanwhile. The boss
 * bar, warning and marks are switched directly, with no timer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The play HUD: wave texts, the boss health bar, pickup texts, the warning and the overload and
/// shield marks.
/// </summary>
public class UIInGame : MonoBehaviour
{
    public static UIInGame Instance;

    [SerializeField] private GameObject hud;
    [SerializeField] private Text waveText;
    [SerializeField] private Text waveEndText;
    [SerializeField] private Text itemText;
    [SerializeField] private Text boosterText;
    [SerializeField] private GameObject bossHealthBar;
    [SerializeField] private Image bossHealthFill;
    [SerializeField] private Text bossPhaseText;
    [SerializeField] private GameObject warning;
    [SerializeField] private GameObject overloadMark;
    [SerializeField] private GameObject shieldMark;
    [SerializeField] private GameObject shieldBrokenMark;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Everything starts hidden, the hud itself included, so ShowUI must run before the HUD
        // appears.
        hud.SetActive(false);
        waveText.gameObject.SetActive(false);
        waveEndText.gameObject.SetActive(false);
        itemText.gameObject.SetActive(false);
        boosterText.gameObject.SetActive(false);
        bossHealthBar.SetActive(false);
        warning.SetActive(false);
        overloadMark.SetActive(false);
        shieldMark.SetActive(false);
        shieldBrokenMark.SetActive(false);
    }

    public void ShowUI()
    {
        hud.SetActive(true);
    }

    /// <summary>
    /// "Wave 3/8" in a campaign; endless passes a total of 0 and shows "Wave 3".
    /// </summary>
    public void StartWaveText(int wave, int totalWave)
    {
        // The localized label is a format string that receives the wave number; the slash and
        // total are added only when totalWave is positive, and the text hides after 2 seconds.
        string text = string.Format(UILocalization.Instance.GetLocalizedValue(LocalizationKey.lbl_pause_current_wave.ToString(), waveText), wave);
        ShowFor(waveText, totalWave > 0 ? text + "/" + totalWave : text, 2f);
    }

    /// <summary>
    /// Rating 1 (fast) shows Excellent, 2 Cool and 3 Good.
    /// </summary>
    public void WaveEndText(int rating)
    {
        // Any rating besides 1 and 2, such as 0 or 4, also gives Good.
        LocalizationKey key = rating == 1 ? LocalizationKey.txt_congrat_excellent : rating == 2 ? LocalizationKey.txt_congrat_cool : LocalizationKey.txt_congrat_good;
        ShowFor(waveEndText, UILocalization.Instance.GetLocalizedValue(key.ToString(), waveEndText), 1.5f);
    }

    public void WarningUI(bool show)
    {
        warning.SetActive(show);
    }

    public void ShowBossHealthBar(bool show, bool reset)
    {
        bossHealthBar.SetActive(show);
        // Reset fills the bar and clears the phase number whether the bar is being shown or
        // hidden.
        if (reset)
        {
            bossHealthFill.fillAmount = 1f;
            bossPhaseText.text = string.Empty;
        }
    }

    public void SetBossHealth(int phase, float percent)
    {
        bossHealthFill.fillAmount = percent;
        // Phase is zero-based, so phase 0 shows 1; percent goes straight to fillAmount, e.g. 0.25
        // fills a quarter.
        bossPhaseText.text = (phase + 1).ToString();
    }

    public void HideBossHealthBar()
    {
        bossHealthBar.SetActive(false);
    }

    public void ShowGetItemText(string text, Vector3 position)
    {
        itemText.transform.position = position;
        ShowFor(itemText, text, 1f);
    }

    public void SetTextStyleItemText(string text)
    {
        ShowFor(boosterText, text, 2f);
    }

    public void OverloadOn()
    {
        overloadMark.SetActive(true);
    }

    public void OverloadOff()
    {
        overloadMark.SetActive(false);
    }

    public void ShieldOn()
    {
        shieldMark.SetActive(true);
        // Turning the shield on or off also clears the broken mark; only ShieldBreak sets it.
        shieldBrokenMark.SetActive(false);
    }

    public void ShieldOff()
    {
        shieldMark.SetActive(false);
        shieldBrokenMark.SetActive(false);
    }

    public void ShieldBreak(bool isBreak)
    {
        shieldBrokenMark.SetActive(isBreak);
    }

    private void ShowFor(Text text, string value, float time)
    {
        text.text = value;
        text.gameObject.SetActive(true);
        StartCoroutine(Hide(text, value, time));
    }

    private IEnumerator Hide(Text text, string value, float time)
    {
        yield return new WaitForSeconds(time);
        // A newer text shown meanwhile keeps its own time.
        if (text.text == value)
        {
            // The check compares strings, so a value shown at 0 s and shown again at 1.5 s, with 2
            // s each time, is hidden by the first timer at 2 s.
            text.gameObject.SetActive(false);
        }
    }
}
