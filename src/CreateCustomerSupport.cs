using UnityEngine;

/// <summary>
/// Opens the customer support popup under "UICanvas"; its close button fades it out through UIFaderPopup.
/// </summary>
public class CreateCustomerSupport : CreateInstance<CreateCustomerSupport>
{
    public void Init()
    {
        if (m_GameObject != null)
        {
            Object.Destroy(m_GameObject);
        }
        Transform canvas = GameObject.Find("UICanvas").transform;
        m_GameObject = Object.Instantiate(Resources.Load("UI/CustomerSupport/popup_customer_support")) as GameObject;
        m_Transf = m_GameObject.transform;
        m_Transf.SetParent(canvas, false);
        m_GameObject.GetComponent<UIFaderPopup>().FadeIn();
    }
}
