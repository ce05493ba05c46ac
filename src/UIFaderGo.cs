/*
 * Fades a CanvasGroup with coroutines. FadeIn resets alpha to zero, activates the object and
 * raises alpha to one over 0.2 seconds. FadeOut lowers the current alpha to zero over 0.1 seconds
 * and then deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class UIFaderGo : MonoBehaviour {
    public void FadeIn() {
        GetComponent<CanvasGroup>().alpha = 0;
        gameObject.SetActive(true);
        // This reads back the zero just set, so the fade-in starts from fully transparent.
        float alpha = GetComponent<CanvasGroup>().alpha;
        StartCoroutine(FadeInCanvasGroup(alpha, 1f, 0.2f));
    }

    public void FadeOut() {
        float alpha = GetComponent<CanvasGroup>().alpha;
        StartCoroutine(FadeOutInactive(alpha, 0, 0.1f));
    }

    public IEnumerator FadeInCanvasGroup(float start, float end, float lerpTime = 1) {
        
        float _timeStartedLerping = Time.time;
        
        float timeSinceStarted = Time.time - _timeStartedLerping;
        float percentageComplete = timeSinceStarted / lerpTime;

        while (true)
        {
            timeSinceStarted = Time.time - _timeStartedLerping;
            // Progress comes from Time.time, not from a step count, so a lerpTime of 0.2 reaches 1
            // after 0.2 seconds of game time. Mathf.Lerp clamps any overshoot to end.
            percentageComplete = timeSinceStarted / lerpTime;
            
            float currentValue = Mathf.Lerp (start, end, percentageComplete);
            GetComponent<CanvasGroup>().alpha = currentValue;
            // The loop breaks only after writing the clamped value, so alpha lands exactly on end.
            if (percentageComplete >= 1) break;

            yield return new WaitForFixedUpdate();
        }
    }

    public IEnumerator FadeOutInactive(float start, float end, float lerpTime = 1) {
        
        float _timeStartedLerping = Time.time;
        
        float timeSinceStarted = Time.time - _timeStartedLerping;
        float percentageComplete = timeSinceStarted / lerpTime;

        while (true)
        {
            timeSinceStarted = Time.time - _timeStartedLerping;
            percentageComplete = timeSinceStarted / lerpTime;
            
            float currentValue = Mathf.Lerp (start, end, percentageComplete);
            GetComponent<CanvasGroup>().alpha = currentValue;
            if (percentageComplete >= 1) break;

            yield return new WaitForFixedUpdate();
        }
        
        // Deactivation waits until the loop ends, so the object stays visible while alpha falls.
        gameObject.SetActive(false);
    }
}
