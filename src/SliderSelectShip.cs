/*
 * Builds a horizontal, swipeable row of ship items, one per ship in the data keeper, spaced
 * exactly one item width apart. Only the first item is ever moved directly, by a touch drag or a
 * snap tween, and UpdateQueueItem repositions every other item relative to it each frame. When the
 * touch ends, AutoSelectShip snaps the row to the nearest slot and stores that slot's ship id as
 * the current selection. An UpdateUI event appends items for ships that appear in the list later,
 * and re-enabling the object scrolls back to the stored selection.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.EventSystems;

public class SliderSelectShip : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    [SerializeField]
    private GameObject prefabItemSlider;
    private List<GameObject> listItemSlider;
    private float basePosXFirstItem;
    private float posXTouchDown;
    private float widthItem;
    /// <summary>
    /// Set by OnPointerDown; Update ignores all touch input until it is set and clears it when the
    /// touch ends.
    /// </summary>
    private bool isTouch;
    private bool isContentLoaded;
    /// <summary>
    /// Horizontal movement of the last frame only, not the total of the swipe.
    /// </summary>
    private float deltaX;

    void Start() {
        EventDispatcher.Instance.RegisterListener(EventID.UpdateUI, UpdateUI);
        listItemSlider = new List<GameObject>();
        // The spacing between items equals the prefab width, so items sit edge to edge.
        widthItem = prefabItemSlider.GetComponent<RectTransform>().sizeDelta.x;
        List<ShipInfo> listAllShip = GameData.Instance.dataKeeper.GetListShips();
        for (int i = 0; i < listAllShip.Count; i++) {
            ShipInfo shipUnlock = listAllShip[i];
            GameObject item = Instantiate(prefabItemSlider, this.transform);
            item.transform.localPosition = new Vector3(i * widthItem, 0, 0);
            item.GetComponent<ItemSelectShip>().SetContent(shipUnlock.shipId);
            listItemSlider.Add(item);
        }
        // Unity calls OnEnable before Start on first activation, when the list is still null; this
        // flag keeps OnEnable from using it until Start has built the items.
        isContentLoaded = true;
        UpdateCurSelectShip();
        AutoSelectShip();
    }
    private void OnEnable() {
        if (isContentLoaded) {
            UpdateCurSelectShip();
        }
    }

    private void OnDestroy() {
        EventDispatcher.Instance.RemoveListener(EventID.UpdateUI, UpdateUI);
    }

    void UpdateUI(object obj) {
        List<ShipInfo> listAllShip = GameData.Instance.dataKeeper.GetListShips();
        for (int i = 0; i < listAllShip.Count; i++) {
            ShipInfo shipUnlock = listAllShip[i];
            bool isAdd = false;
            // Scans every existing item for this ship id, so ships that already have an item are
            // skipped and are never added twice.
            for (int j = 0; j < listItemSlider.Count; j++) {
                var id = listItemSlider[j].GetComponent<ItemSelectShip>().idShip;
                if (shipUnlock.shipId == id) {
                    isAdd = true;
                }
            }
            if (!isAdd) {
                GameObject item = Instantiate(prefabItemSlider, this.transform);
                // Offsets the new item by the row's current scroll, so it lands at slot i; this
                // needs at least one item to exist already.
                var basePosX = listItemSlider[0].transform.localPosition.x;
                item.transform.localPosition = new Vector3(basePosX + i * widthItem, 0, 0);
                item.GetComponent<ItemSelectShip>().SetContent(shipUnlock.shipId);
                listItemSlider.Add(item);
            }
        }
    }

    private void UpdateCurSelectShip() {
        var curShipId = GameData.Instance.dataKeeper.CurrentSelectedShipId;
        for (int i = 0; i < listItemSlider.Count; i++) {
            var shipItem = listItemSlider[i].GetComponent<ItemSelectShip>();
            if (shipItem.idShip == curShipId) {
                // Moves the first item so that the selected one sits at x = 0; with width 300 and
                // the selected ship at index 2, the first item goes to -600.
                listItemSlider[0].transform.localPosition = new Vector3(-widthItem * i, 0, 0);
            }
        }
    }

    void Update() {
        // Runs every frame, even with no touch, so the snap tween on the first item carries the
        // whole row along.
        UpdateQueueItem();
        if (!isTouch) {
            return;
        }
        // Only the first touch is read; any other fingers are ignored.
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                deltaX = 0;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                MoveItemWithTouch();
            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                posXTouchDown = 0;
                AutoSelectShip();
                isTouch = false;
                UpdateQueueItem();
                // Counts as a swipe for analytics only if the final frame moved more than 1.2
                // units.
                if (Mathf.Abs(deltaX) > 1.2f) {
                    AnalyticDataCollector.Instance.HomeSwipe();
                }
            }
        }
        // Called again after the drag so the followers match the first item's new position in the
        // same frame.
        UpdateQueueItem();
    }

    void AutoSelectShip() {
        GameObject itemFirst = listItemSlider[0];
        Vector3 posItem = itemFirst.transform.localPosition;
        if (posItem.x > 0) {
            itemFirst.transform.DOLocalMove(new Vector3(0, 0, 0), 0.5f);
            // The row was dragged right, past the first item, so it snaps back to the start and
            // stores id 0.
            GameData.Instance.dataKeeper.SetCurrentSelectedShipId(0);
        } else {
            // Turns the scroll into a slot index; with width 300 and x = -420, -1.4 rounds to -1
            // and the row snaps to -300. With 3 items and x = -2000, -6.67 rounds to -7 and is
            // clamped to -2, so the row snaps to -600.
            float countItemShift = Mathf.Round(posItem.x / widthItem);
            countItemShift = Mathf.Max(countItemShift, -(listItemSlider.Count - 1));
            itemFirst.transform.DOLocalMove(new Vector3(countItemShift * widthItem, 0, 0), 0.5f);
            // The shift is zero or negative, so its absolute value is the index of the item now at
            // x = 0.
            var shipId = listItemSlider[Mathf.Abs((int)countItemShift)].GetComponent<ItemSelectShip>().idShip;
            GameData.Instance.dataKeeper.SetCurrentSelectedShipId(shipId);
        }
    }

    private void MoveItemWithMouse() {
        if (posXTouchDown == 0) {
            posXTouchDown = Input.mousePosition.x;
        }
        deltaX = Input.mousePosition.x - posXTouchDown;
        posXTouchDown = Input.mousePosition.x;
    }

    private void MoveItemWithTouch() {
        // deltaPosition is the finger's movement since the previous frame, so adding it each Moved
        // frame makes the row follow the finger.
        deltaX = Input.GetTouch(0).deltaPosition.x;
        listItemSlider[0].transform.localPosition += new Vector3(deltaX, 0, 0);
    }

    private void UpdateQueueItem() {
        for (int i = 0; i < listItemSlider.Count; i++) {
            if (i != 0) {
                // Item i goes at the first item's x plus i widths, and copies the first item's y
                // and z.
                listItemSlider[i].transform.localPosition = new Vector3(listItemSlider[0].transform.localPosition.x + widthItem * i,
                    listItemSlider[0].transform.localPosition.y,
                    listItemSlider[0].transform.localPosition.z);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        isTouch = true;
    }

    public void OnPointerUp(PointerEventData eventData) {

    }
}
