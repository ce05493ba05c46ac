using System;
using UnityEngine;

public class UIInGame : MonoBehaviour
{
    public static UIInGame Instance;

    public void ShowUI()
    {
        throw new NotImplementedException();
    }

    public void StartWaveText(int wave, int totalWave)
    {
        throw new NotImplementedException();
    }

    public void WaveEndText(int rating)
    {
        throw new NotImplementedException();
    }

    public void WarningUI(bool show)
    {
        throw new NotImplementedException();
    }

    public void ShowBossHealthBar(bool show, bool reset)
    {
        throw new NotImplementedException();
    }

    public void SetBossHealth(int phase, float percent)
    {
        throw new NotImplementedException();
    }

    public void HideBossHealthBar()
    {
        throw new NotImplementedException();
    }

    public void ShowGetItemText(string text, Vector3 position)
    {
        throw new NotImplementedException();
    }

    public void SetTextStyleItemText(string text)
    {
        throw new NotImplementedException();
    }

    public void OverloadOn()
    {
        throw new NotImplementedException();
    }

    public void OverloadOff()
    {
        throw new NotImplementedException();
    }

    public void ShieldOn()
    {
        throw new NotImplementedException();
    }

    public void ShieldOff()
    {
        throw new NotImplementedException();
    }

    public void ShieldBreak(bool isBreak)
    {
        throw new NotImplementedException();
    }
}
