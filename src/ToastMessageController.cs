/*
 * Sizes the toast background to fit its text, then counts down the given duration and asks
 * CreateToastMessage to close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToastMessageController : MonoBehaviour {

    [SerializeField] private Text content;
    [SerializeField] private Image bg;

    /// <summary>
    /// A value of -1 means no countdown is running, so Update skips the timer until ShowMessage
    /// sets it.
    /// </summary>
    float countTime = -1;

    public void ShowMessage(string message, float dTime) {
        content.text = message;
        float textWidth = content.preferredWidth;
        float textHeight = content.preferredHeight;
        // Adds fixed padding around the text, e.g. text 300x40 gives a 520x160 background.
        bg.GetComponent<RectTransform>().sizeDelta = new Vector2(textWidth + 220f, textHeight + 120f);
        countTime = dTime;


    }

    private void Update() {
        if (countTime > 0)
        {
            countTime -= Time.deltaTime;
            // The close call fires once, because the timer is now non-positive and no longer
            // counts.
            if (countTime <= 0)
            {
                CreateToastMessage.Instance.Close();
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CreateToastMessage.Instance.Close();
        }
    }
}
