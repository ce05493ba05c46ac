/*
 * Fits the camera to the screen's aspect ratio on wake. At an aspect of 0.7 or more, the
 * background image tagged BGImage is stretched to 720 units wide. On narrower screens the
 * orthographic size is scaled so the view keeps the width of a 9:16 layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class FixCamera : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        Camera cam = gameObject.GetComponent<Camera>();

        if (cam.aspect >= 0.7f)
        {
            var bgImage = GameObject.FindGameObjectWithTag("BGImage");
            if (bgImage != null)
            {
                bgImage.GetComponent<Image>().preserveAspect = false;
                var sizeDelta = bgImage.GetComponent<RectTransform>().sizeDelta;
                sizeDelta.x = 720;
                bgImage.GetComponent<RectTransform>().sizeDelta = sizeDelta;
            }
        }
        else
        {
            float defaultOrthographicSize = cam.orthographicSize;
            float defaultAspectRatio = 0.5625f;
            // At aspect 0.5 with size 5, the size becomes 5 × 0.5625 / 0.5 = 5.625.
            cam.orthographicSize = defaultOrthographicSize * defaultAspectRatio / cam.aspect;
        }
    }
}
