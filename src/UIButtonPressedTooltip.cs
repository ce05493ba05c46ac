/*
 * Calls a registered callback with this GameObject and an id once per press. With usePress set,
 * the callback fires after the pointer has been held down for more than 0.5 seconds; otherwise it
 * fires on the first frame after the press. The down flag is cleared after firing or on pointer
 * up, so holding the pointer never repeats the call.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UIButtonPressedTooltip : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler {
	private UnityAction<GameObject, int> buttonPressedCallBack;
	private int id = 0;

	private float timePressed = 0;
	private bool isPointerDownButton = false;
    [SerializeField] private bool usePress;

	private void Awake () {
		timePressed = 0f;
		isPointerDownButton = false;
	}

	// Update is called once per frame
	void Update () {
		if (usePress) {
			if (isPointerDownButton) {
				timePressed += Time.deltaTime;
				if (timePressed > 0.5f && buttonPressedCallBack != null) {
					if (buttonPressedCallBack != null) {
						buttonPressedCallBack (gameObject, id);
					}
					timePressed = 0f;
					isPointerDownButton = false;
				}
			}	
		} else {
			if (isPointerDownButton) {
				if (buttonPressedCallBack != null) {
					buttonPressedCallBack (gameObject, id);
				}
				isPointerDownButton = false;
			}
		}
	}

	/// <summary>
	/// The id is passed back to the callback, so one handler can serve several buttons and tell
	/// them apart.
	/// </summary>
	public void SetButtonPressedCallBack (UnityAction<GameObject, int> evBtnPressed, int idButton) {
		buttonPressedCallBack = evBtnPressed;
		this.id = idButton;
	}

	public void OnDrag(PointerEventData eventData) {
	}

	public void OnPointerUp(PointerEventData eventData) {
		isPointerDownButton = false;
	}

	public void OnPointerDown(PointerEventData eventData) {
		isPointerDownButton = true;
	}
}
