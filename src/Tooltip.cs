using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Shared tooltip. Show places and opens it; SetDelayHide closes it after that many seconds,
/// SetHideSelf on a tap on it, SetHideTouchOut on a touch elsewhere. NOTI_HIDE_TOOL_TIP closes it.
/// </summary>
public class Tooltip : MonoBehaviour, IPointerDownHandler
{
    public Text TextContent;

    private bool hideSelf;
    private bool hideTouchOut;
    private float timeHide;
    private int frameShow;

    private void Awake()
    {
        EventDispatcher.Instance.RegisterListener(EventID.NOTI_HIDE_TOOL_TIP, Hide);
    }

    private void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListener(EventID.NOTI_HIDE_TOOL_TIP, Hide);
    }

    private void Update()
    {
        // The touch that opened the tooltip does not close it.
        if (hideTouchOut && frameShow != Time.frameCount && Input.GetMouseButtonDown(0))
        {
            Hide(null);
            return;
        }
        if (timeHide > 0)
        {
            timeHide -= Time.deltaTime;
            if (timeHide <= 0)
            {
                Hide(null);
            }
        }
    }

    public bool IsShowing()
    {
        return gameObject.activeSelf;
    }

    public void SetContent(string content)
    {
        TextContent.text = content;
    }

    public void SetDelayHide(float delay)
    {
        timeHide = delay;
    }

    public void SetHideSelf()
    {
        hideSelf = true;
    }

    public void SetHideTouchOut()
    {
        hideTouchOut = true;
    }

    public void Show(Vector3 position)
    {
        transform.position = position;
        frameShow = Time.frameCount;
        gameObject.SetActive(true);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (hideSelf)
        {
            Hide(null);
        }
    }

    private void Hide(object obj)
    {
        gameObject.SetActive(false);
    }
}
