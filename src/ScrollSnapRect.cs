/*
 * SetContent must run first: it caches the content and lays the pages side by side, and both
 * LerpToPage and Update rely on that cache. A swipe sets the target page, and Update then eases
 * the content there in unscaled time.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Paged carousel: the pages are the children of the first child (the content). A swipe wider than
/// swipeThreshold moves one page and reports it through CallBackSwipe; the content then slides to
/// the page.
/// </summary>
public class ScrollSnapRect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Action<int> CallBackSwipe;
    [SerializeField] private float pageWidth = 400f;
    [SerializeField] private float swipeThreshold = 50f;
    [SerializeField] private float decelerationRate = 10f;

    private Transform container;
    private int pageCount;
    private int currentPage;
    private bool lerp;
    private Vector3 lerpTo;
    private float startDragX;

    public void SetContent()
    {
        container = transform.GetChild(0);
        pageCount = container.childCount;
        for (int i = 0; i < pageCount; i++)
        {
            // Pages sit pageWidth apart: with 400, three pages sit at x 0, 400 and 800.
            container.GetChild(i).localPosition = new Vector3(i * pageWidth, 0f, 0f);
        }
    }

    public void LerpToPage(int page)
    {
        currentPage = Mathf.Clamp(page, 0, pageCount - 1);
        // The content moves the opposite way from the page: page 2 puts it at x -800.
        lerpTo = new Vector3(-currentPage * pageWidth, 0f, 0f);
        lerp = true;
    }

    void Update()
    {
        if (lerp)
        {
            // Moves a fixed share of the remaining gap each frame, so the motion slows near the
            // target until the 0.25 snap ends it.
            container.localPosition = Vector3.Lerp(container.localPosition, lerpTo, decelerationRate * Time.unscaledDeltaTime);
            if (Vector3.Distance(container.localPosition, lerpTo) < 0.25f)
            {
                container.localPosition = lerpTo;
                lerp = false;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        startDragX = Input.mousePosition.x;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        float delta = Input.mousePosition.x - startDragX;
        // Drags shorter than swipeThreshold pixels (50 unless set in the Inspector) count as taps
        // and change nothing.
        if (Mathf.Abs(delta) < swipeThreshold)
        {
            return;
        }
        // A leftward drag goes to the next page; at either end the clamp keeps the current page,
        // and the callback still reports it.
        LerpToPage(delta < 0 ? currentPage + 1 : currentPage - 1);
        if (CallBackSwipe != null)
        {
            CallBackSwipe(currentPage);
        }
    }
}
