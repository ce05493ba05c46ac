/*
 * Replaces any open copy with a new popup from Resources, fades it in, and hands the reward text
 * to its controller's AddItem. Close fades the popup out instead of destroying it directly.
 */
using UnityEngine;

/// <summary>
/// Opens the popup that lists and grants a gift code's rewards under "UICanvas".
/// </summary>
public class CreatePopupReceivedGiftCode : CreateInstance<CreatePopupReceivedGiftCode>
{
    public void Init(string reward)
    {
        if (m_GameObject != null)
        {
            Object.Destroy(m_GameObject);
        }
        Transform canvas = GameObject.Find("UICanvas").transform;
        m_GameObject = Object.Instantiate(Resources.Load("UI/GiftCode/popup_received_giftcode")) as GameObject;
        m_Transf = m_GameObject.transform;
        m_Transf.SetParent(canvas, false);
        m_GameObject.GetComponent<UIFaderPopup>().FadeIn();
        m_GameObject.GetComponent<PopupReceivedGiftCodeController>().AddItem(reward);
    }

    public void Close()
    {
        if (m_GameObject != null)
        {
            m_GameObject.GetComponent<UIFaderPopup>().FadeOut(true);
        }
    }
}
