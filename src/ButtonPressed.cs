using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Tab button of the navigator. Releasing it calls the button-up handler while its Button is
/// enabled and interactable; while the Button is disabled (a locked tab) it calls the
/// disabled handler with the tab type instead.
/// </summary>
public class ButtonPressed : MonoBehaviour, IPointerUpHandler
{
    public TAB_TYPE tabType;
    public bool notActive;

    private Action<Button> actButtonUp;
    private Action<TAB_TYPE> actButtonDisable;

    public void SetEventButtonUp(Action<Button> action)
    {
        actButtonUp = action;
    }

    public void SetEventButtonDisable(Action<TAB_TYPE> action)
    {
        actButtonDisable = action;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Button button = GetComponent<Button>();
        if (!button.enabled)
        {
            if (actButtonDisable != null)
            {
                actButtonDisable(tabType);
            }
        }
        else if (button.interactable && actButtonUp != null)
        {
            actButtonUp(button);
        }
    }
}
