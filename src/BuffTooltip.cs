using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Press-and-hold area: pressing calls the show delegate and releasing the hide delegate, each with
/// the id given. A null delegate is skipped.
/// </summary>
public class BuffTooltip : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private Action<int> actShow;
    private Action<int> actHide;
    private int id;

    public void SetDelegateEvent(Action<int> show, Action<int> hide, int id = 0)
    {
        actShow = show;
        actHide = hide;
        this.id = id;
    }

    public void RemoveDelegate()
    {
        actShow = null;
        actHide = null;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (actShow != null)
        {
            actShow(id);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (actHide != null)
        {
            actHide(id);
        }
    }
}
