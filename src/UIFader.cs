/*
 * Fades a CanvasGroup's alpha with a coroutine. FadeIn activates the object and fades from 0 to 1
 * over 0.2 seconds, and FadeOut fades from the current alpha to 0 over 0.1 seconds.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(CanvasGroup))]
public class UIFader : MonoBehaviour {


    public void FadeIn()
    {
		// Alpha is zeroed before activation, so the object never shows at its old alpha;
		// activation has to come before StartCoroutine, because Unity will not run a coroutine on
		// an inactive object.
		this.GetComponent<CanvasGroup> ().alpha = 0f;
		gameObject.SetActive (true);
        float alpha = this.GetComponent<CanvasGroup>().alpha;
        this.StartCoroutine(this.FadeCanvasGroup(alpha, 1f, 0.2f));
    }

    /// <summary>
    /// Starts from the current alpha, stops a fade-in still running, and leaves the object active.
    /// </summary>
    public void FadeOut()
    {
        this.StopAllCoroutines();
        float alpha = this.GetComponent<CanvasGroup>().alpha;
        this.StartCoroutine(this.FadeCanvasGroup(alpha, 0f, 0.1f));
    }

    /// <summary>
    /// Progress is the time elapsed divided by lerpTime. With lerpTime 0.2 and 0.1 seconds gone,
    /// progress is 0.5 and alpha is halfway. Mathf.Lerp clamps the progress, so the last value
    /// written is exactly end. The loop waits one fixed update between steps.
    /// </summary>
    public IEnumerator FadeCanvasGroup(float start, float end, float lerpTime = 1)
    {

        float _timeStartedLerping = Time.time;
        float timeSinceStarted = Time.time - _timeStartedLerping;
        float percentageComplete = timeSinceStarted / lerpTime;

        while (true)
        {
            timeSinceStarted = Time.time - _timeStartedLerping;
            percentageComplete = timeSinceStarted / lerpTime;

            var currentValue = Mathf.Lerp(start, end, percentageComplete);

            this.GetComponent<CanvasGroup>().alpha = currentValue;

            if (percentageComplete >= 1)break;

            yield return new WaitForFixedUpdate();
        }
    }
}
