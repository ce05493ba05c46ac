/**
 * UIButtonScale is a class that helps your buttons have a scale effect when the user interacts with them
 * Don't forget to add the script to your button
 */

using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Shrinks the button to 95% over 0.15 seconds while pressed and tweens it back to full size on
/// release. The handlers are virtual so subclasses can override them.
/// </summary>
public class UIButtonScale : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public virtual void OnPointerDown(PointerEventData eventData) {
        transform.DOScale(new Vector3(0.95f, 0.95f, 0.95f), 0.15f).OnComplete(() => { });
    }

    public virtual void OnPointerUp(PointerEventData eventData) {
        transform.DOScale(new Vector3(1, 1, 1), 0.15f).OnComplete(() => { });
    }
}
