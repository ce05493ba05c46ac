/*
 * Shows one toast popup at a time: ShowMessage destroys any toast already shown, builds a new one
 * from a Resources prefab under the UICanvas object, passes it the text and duration, then fades
 * it in; Close fades it out, and Escape also triggers Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateToastMessage : CreateInstance<CreateToastMessage>
{
    public void ShowMessage(string message, float dTime = 3f)
    {
        if (m_GameObject != null)
        {
            Object.Destroy(m_GameObject);
        }
        // Needs a scene object named UICanvas; the toast is placed under its transform.
        var mainCanvas = GameObject.Find("UICanvas").transform;
        m_GameObject = Object.Instantiate(Resources.Load("UI/ToastMessage/ToastMessage")) as GameObject;
        m_Transf = m_GameObject.transform;
        // Passing false keeps the prefab's local layout values instead of preserving its world
        // position.
        m_Transf.SetParent(mainCanvas, false);
        m_GameObject.GetComponent<ToastMessageController>().ShowMessage(message, dTime);
        m_GameObject.GetComponent<UIFaderPopup>().FadeIn();
    }

    public void Close()
    {
        if (m_GameObject != null)
        {
            m_GameObject.GetComponent<UIFaderPopup>().FadeOut(true);
        }
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
        }
    }
}
