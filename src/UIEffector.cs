/*
 * Static helpers that start DOTween tweens on UI objects, for button bounces, resizing, text fades
 * and moves with an optional completion callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening.Core;

public class UIEffector {
    /// <summary>
    /// Raises the object 20 units above its current local position over 0.2 seconds; calling it
    /// again before a reset raises it further.
    /// </summary>
    public static void MoveBouceOutButton(GameObject obj) {
        obj.transform.DOLocalMove(new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y + 20f, obj.transform.localPosition.z), 0.2f);
    }

    /// <summary>
    /// DOKill(false) stops running tweens without jumping them to their end, and then the position
    /// is set directly to posReset.
    /// </summary>
    public static void MoveBouceInButton(Transform obj, Vector3 posReset) {
        obj.transform.DOKill(false);
        obj.transform.localPosition = posReset;
    }

    public static void ChangeSizeUIEff(RectTransform rectTrans, Vector2 newSize) {
        rectTrans.DOSizeDelta(newSize, 0.1f);
    }

    public static void ShowTextNotiSystem(Text txt) {
        txt.DOKill(false);
        Sequence seq = DOTween.Sequence();
        seq.Append(txt.DOFade(255f, 0f));
        seq.Append(txt.DOFade(0f, 0f).SetDelay(1f));
    }

    /// <summary>
    /// The callback runs when the move tween completes, and only if one was given.
    /// </summary>
    public static void MoveUIEffect(GameObject obj, Vector3 pos, float time, UnityAction callBack = null) {
        obj.transform.DOLocalMove(pos, time).OnComplete(() => {
            if (callBack != null) {
                callBack();
            }
        });
    }
}
