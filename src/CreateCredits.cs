using UnityEngine;

/// <summary>
/// Opens the credits popup under "UICanvas"; its close button fades it out through UIFaderPopup.
/// </summary>
public class CreateCredits : CreateInstance<CreateCredits>
{
    public void Init()
    {
        if (m_GameObject != null)
        {
            Object.Destroy(m_GameObject);
        }
        Transform canvas = GameObject.Find("UICanvas").transform;
        m_GameObject = Object.Instantiate(Resources.Load("UI/Credits/popup_credits")) as GameObject;
        m_Transf = m_GameObject.transform;
        m_Transf.SetParent(canvas, false);
        m_GameObject.GetComponent<UIFaderPopup>().FadeIn();
    }
}
