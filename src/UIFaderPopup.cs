/*
 * Fades a popup's CanvasGroup by stepping alpha with the fixed timestep. FadeIn starts at zero,
 * activates the object and reaches full opacity in 0.2 seconds. FadeOut reaches zero in 0.1
 * seconds, then destroys the object or deactivates it.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class UIFaderPopup : MonoBehaviour
{
    /// <summary>
    /// Each public fade fetches this before starting its coroutine.
    /// </summary>
    private CanvasGroup canvasGroup;
    
    public void FadeIn()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
        gameObject.SetActive(true);
        float alpha = canvasGroup.alpha;
        StartCoroutine(FadeInCanvasGroup(alpha, 1f,0.2f));
    }
 
    public void FadeOut(bool destroy = true)
    {
        canvasGroup = GetComponent<CanvasGroup>();
        var alpha = canvasGroup.alpha;
        StartCoroutine(FadeOutCanvasGroup(alpha, 0f, 0.1f, destroy));
    }

    private IEnumerator FadeInCanvasGroup(float start, float end, float lerpTime = 1)
    {
        float currentTime = 0;

        do
        {
            float alp = Mathf.Lerp(start, end, currentTime / lerpTime);
            canvasGroup.alpha = alp;
            // With a 0.02 step and a lerpTime of 0.2, t runs 0, 0.1, 0.2 and so on to about 1.
            currentTime += Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }
        while (currentTime <= lerpTime);
        canvasGroup.alpha = end;
    }
    
    private IEnumerator FadeOutCanvasGroup(float start, float end, float lerpTime = 1, bool destroy = true)
    {
        float currentTime = 0;

        do
        {
            float alp = Mathf.Lerp(start, end, currentTime / lerpTime);
            canvasGroup.alpha = alp;
            currentTime += Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }
        while (currentTime <= lerpTime);
        
        if (destroy)
            Destroy(gameObject);
        else
        {
            gameObject.SetActive(false);
            // Resets alpha so the hidden object is fully opaque when it is next shown.
            canvasGroup.alpha = 1;
        }
    }
}
