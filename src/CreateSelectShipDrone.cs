/*
 * Manages one ship and drone selection popup. Init destroys any popup it already holds, loads the
 * prefab from Resources, parents it under the scene's UICanvas and fades it in. CloseBoard fades
 * the held popup out, and SetCallBackShipChoose passes a callback to the popup's controller; both
 * do nothing when no popup is held.
 */
using UnityEngine.Events;
using UnityEngine;
public class CreateSelectShipDrone : CreateInstance<CreateSelectShipDrone>
{
    public void Init()
    {
        // Destroying the previous popup first means repeated Init calls still leave only one popup
        // alive.
        if (m_GameObject != null)
        {
            GameObject.Destroy(m_GameObject);
        }

        var UICanvas = GameObject.Find("UICanvas").transform;

        m_GameObject = Object.Instantiate(Resources.Load("UI/SelectShip_Drone/popup_select_ship_drone")) as GameObject;

        m_Transf = m_GameObject.transform;

        m_Transf.SetParent(UICanvas, false);

        m_GameObject.GetComponent<UIFaderPopup>().FadeIn();
    }
    public void CloseBoard()
    {
        if (m_GameObject != null)
        {
            m_GameObject.GetComponent<UIFaderPopup>().FadeOut(true);
        }
    }

    /// <summary>
    /// Call this after Init, because before that the callback is dropped without error.
    /// </summary>
    public void SetCallBackShipChoose(UnityAction act)
    {
        if (m_GameObject != null)
        {
            m_GameObject.GetComponent<SelectShipDroneController>().SetCallBackShipChoose(act);
        }
    }
}
