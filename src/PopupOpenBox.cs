/*
 * Popup layer that shows the result of opening a loot box. It sets the box sprites by box type,
 * fills one reward slot per reward, and shows a tooltip when a slot's tooltip event fires. On
 * enable it schedules two timed steps: the animation may be skipped after 1 second, and buttons
 * and tooltips are revealed after 4.7 seconds, though SetEndAni can jump straight to that reveal.
 * SetContentOpenBox must run after OnEnable, because OnEnable creates the reward list it appends
 * to. Closing, or opening another box, removes the layer through LayerManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class PopupOpenBox : SingletonLayer<PopupOpenBox>
{
    [SerializeField] private GameObject prefToolTip;
    [SerializeField] GameObject loot;
    [SerializeField] GameObject tmpLoot;
    [SerializeField] Image imgBox;
    [SerializeField] Image imgFace;
    [SerializeField] Image imgFaceVariable;
    [SerializeField] Sprite spClassicBox;
    [SerializeField] Sprite spFaceClassicBox;
    [SerializeField] Sprite spValiantBox;
    [SerializeField] Sprite spFaceValiantBox;
    [SerializeField] Sprite spSpitfireBox;
    [SerializeField] Sprite spFaceSpitfireBox;
    [SerializeField] Sprite spRedtailBox;
    [SerializeField] Sprite spFaceRedtailBox;
    [SerializeField] Sprite spFizardBox;
    [SerializeField] Sprite spFaceFizardBox;
    [SerializeField] Sprite spProximoBox;
    [SerializeField] Sprite spFaceProximoBox;
    [SerializeField] Sprite spTempestBox;
    [SerializeField] Sprite spFaceTempestBox;
    [SerializeField] Sprite spCorvusBox;
    [SerializeField] Sprite spFaceCorvusBox;
    [SerializeField] Sprite spCryoBox;
    [SerializeField] Sprite spFaceCryoBox;

    [SerializeField] GameObject g_button;
    [SerializeField] GameObject objBtnOpenBox;
    [SerializeField] GameObject fx_openBox;
    [SerializeField] Text txt_crystal;
    [SerializeField] Text txt_open_free_box;
    [SerializeField] Animation ani;

    Coroutine coroutToolTip;
    /// <summary>
    /// Rewards shown in the slots, in slot order; ShowToolTip uses a slot index to read the
    /// matching entry.
    /// </summary>
    List<UIReward> listRw;

    GameObject toolTip;

    /// <summary>
    /// Stays false until the reveal step runs, so slot tooltips are ignored during the opening
    /// animation.
    /// </summary>
    bool enableShowTip;

    /// <summary>
    /// Callback run by OpenAnother_OnClick, set through SetActOpenAnother.
    /// </summary>
    UnityAction actOpenNext;
    BOX_TYPE boxType;
    /// <summary>
    /// Set 1 second after enable; until then SetEndAni does nothing.
    /// </summary>
    bool endAni;

    /// <summary>
    /// Starts each showing: resets the reward list, hides the buttons, and schedules both the skip
    /// permission and the reveal.
    /// </summary>
    void OnEnable()
    {
        listRw = new List<UIReward>();

        g_button.SetActive(false);
        // The 4.7-second delay keeps the buttons hidden while the opening plays, unless SetEndAni
        // runs the reveal sooner.
        Invoke(nameof(SetEnableClosePopup), 4.7f);
        Invoke(nameof(SetCanEndAni), 1f);
        enableShowTip = false;

        txt_crystal.text = GameData.Instance.dataKeeper.Crystal.ToString();
        OutGameSound.Instance.StopSoundTrackHome();
        OutGameSound.Instance.PlaySoundGacha(false);
        
    }
    void SetCanEndAni()
    {
        endAni = true;
    }

    /// <summary>
    /// Skips to the end once endAni is set. Setting the clip's normalizedTime to 1 puts it at its
    /// end, and the effect object is moved to 2000 on each axis, far from its place.
    /// </summary>
    public void SetEndAni()
    {
        if (endAni)
        {
            AnimationClip clip = ani.GetComponent<Animation>().clip;
            ani[clip.name].normalizedTime = 1f;
            fx_openBox.transform.position = new Vector3(2000f, 2000f, 2000f);
            // Cancels the pending timed reveal before running it now, so the buttons and the home
            // soundtrack call are not set up a second time at 4.7 seconds.
            CancelInvoke(nameof(SetEnableClosePopup));
            SetEnableClosePopup();
            OutGameSound.Instance.StopSoundGacha(false);
        }
    }

    /// <summary>
    /// Reveals the buttons and turns on tooltips. A free classic box shows the second child of the
    /// open button, with a free-count text of 1. Otherwise the first child shows, and with fewer
    /// than 5 crystals the third child of g_button stops accepting clicks.
    /// </summary>
    void SetEnableClosePopup()
    {
        g_button.SetActive(true);
        enableShowTip = true;

        if (boxType.Equals(BOX_TYPE.CLASSIC_BOX) && LootBoxController.Instance.IsFree)
        {
            objBtnOpenBox.transform.GetChild(0).gameObject.SetActive(false);
            objBtnOpenBox.transform.GetChild(1).gameObject.SetActive(true);
            txt_open_free_box.text = string.Format(UILocalization.Instance.GetLocalizedValue("txt_num_free_box", txt_open_free_box), 1);
        }
        else
        {
            objBtnOpenBox.transform.GetChild(0).gameObject.SetActive(true);
            objBtnOpenBox.transform.GetChild(1).gameObject.SetActive(false);

            if (GameData.Instance.dataKeeper.Crystal < 5)
            {
                g_button.transform.GetChild(2).GetComponent<Button>().interactable = false;
            }
        }
        OutGameSound.Instance.PlaySoundTrackHome();
    }

    public void SetActOpenAnother(UnityAction act)
    {
        actOpenNext = act;
    }

    public void ClosePopup_OnClick()
    {
        LayerManager.instance.RemoveLayer<PopupOpenBox>();
        CheckLiveTime.Instance.ShowNotiCanEvolve();
        OutGameSound.Instance.PlaySoundClickButton();
    }

    /// <summary>
    /// Hides the tooltip and removes the layer before calling actOpenNext, which must have been set
    /// through SetActOpenAnother or the call throws.
    /// </summary>
    public void OpenAnother_OnClick()
    {
        HideToolTip(0);
        LayerManager.instance.RemoveLayer<PopupOpenBox>();
        actOpenNext();
        
    }

    #region set content loot box

    /// <summary>
    /// Slot i of both loot and tmpLoot is used for reward i, so each needs at least
    /// listReward.Count children. tmpLoot slots get ShowToolTip with their index; loot slots
    /// receive the background, icon and amount.
    /// </summary>
    public void SetContentOpenBox(List<UIReward> listReward, BOX_TYPE type)
    {
        boxType = type;
        listRw.AddRange(listReward);
        ChangeViewBox(type);

        for (int id = 0; id < listReward.Count; id++)
        {
            UIReward content = listReward[id];
            Transform part_loot = loot.transform.GetChild(id);

            Transform part_tmp = tmpLoot.transform.GetChild(id);
            part_tmp.GetComponent<BuffTooltip>().SetDelegateEvent(ShowToolTip, null, id);

            // Child 0 of a slot takes the reward background from the loot box config. Its own
            // child 0 takes the item icon from the item config, which is null for names that
            // config does not index.
            part_loot.GetChild(0).GetComponent<Image>().sprite = UIConfig.Instance.GetLootBoxConfig().GetBGReward(content.itemReward);
            part_loot.GetChild(0).GetChild(0).GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteItemWithName(content.itemReward);
          
            part_loot.GetChild(2).GetComponent<Text>().text = content.sumReward.ToString();

            // NONE and ship piece rewards show child 1 and hide child 3; the three boosts and
            // every other item hide both.
            if (content.itemReward == ITEM_NAME.NONE || content.itemReward == ITEM_NAME.SPITFIRE_PIECES
                || content.itemReward == ITEM_NAME.REDTAIL_PIECES || content.itemReward == ITEM_NAME.PROXIMO_PIECES
                || content.itemReward == ITEM_NAME.FIZARD_PIECES || content.itemReward == ITEM_NAME.TEMPEST_PIECES
                || content.itemReward == ITEM_NAME.CRYO_PIECES || content.itemReward == ITEM_NAME.CORVUS_PIECES)
            {
                part_loot.GetChild(2).GetComponent<Text>().text = content.sumReward.ToString();
                part_loot.GetChild(1).gameObject.SetActive(true);
                part_loot.GetChild(3).gameObject.SetActive(false);
            }
            else if (content.itemReward == ITEM_NAME.GOLD_BOOST || content.itemReward == ITEM_NAME.DAMAGE_BOOST || content.itemReward == ITEM_NAME.SHIELD_BOOST)
            {
                part_loot.GetChild(2).GetComponent<Text>().text = content.sumReward.ToString();
                part_loot.GetChild(3).gameObject.SetActive(false);
                part_loot.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                part_loot.GetChild(1).gameObject.SetActive(false);
                part_loot.GetChild(3).gameObject.SetActive(false);
            }

            // Rarity styling: EPIC shows background child 1 and slot child 6, RARE shows
            // background child 2 and slot child 7, and any other type hides all four.
            if (content.itemType.Equals(ITEM_TYPE.EPIC))
            {
                part_loot.GetChild(0).GetChild(1).gameObject.SetActive(true);
                part_loot.GetChild(0).GetChild(2).gameObject.SetActive(false);
                part_loot.GetChild(6).gameObject.SetActive(true);
                part_loot.GetChild(7).gameObject.SetActive(false);
            }
            else if (content.itemType.Equals(ITEM_TYPE.RARE))
            {
                part_loot.GetChild(0).GetChild(1).gameObject.SetActive(false);
                part_loot.GetChild(0).GetChild(2).gameObject.SetActive(true);
                part_loot.GetChild(6).gameObject.SetActive(false);
                part_loot.GetChild(7).gameObject.SetActive(true);
            }
            else
            {
                part_loot.GetChild(0).GetChild(1).gameObject.SetActive(false);
                part_loot.GetChild(0).GetChild(2).gameObject.SetActive(false);
                part_loot.GetChild(6).gameObject.SetActive(false);
                part_loot.GetChild(7).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Applies the box and face sprites for the type, putting the same face sprite on both face
    /// images; a type with no case leaves the previous sprites in place.
    /// </summary>
    private void ChangeViewBox(BOX_TYPE box_type)
    {
        switch (box_type)
        {
            case BOX_TYPE.CLASSIC_BOX:
                imgBox.sprite = spClassicBox;
                imgFace.sprite = spFaceClassicBox;
                imgFaceVariable.sprite = spFaceClassicBox;
                break;

            case BOX_TYPE.VALIANT_BOX:
                imgBox.sprite = spValiantBox;
                imgFace.sprite = spFaceValiantBox;
                imgFaceVariable.sprite = spFaceValiantBox;
                break;

            case BOX_TYPE.SPITFIRE_BOX:
                imgBox.sprite = spSpitfireBox;
                imgFace.sprite = spFaceSpitfireBox;
                imgFaceVariable.sprite = spFaceSpitfireBox;
                break;
            case BOX_TYPE.REDTAIL_BOX:
                imgBox.sprite = spRedtailBox;
                imgFace.sprite = spFaceRedtailBox;
                imgFaceVariable.sprite = spFaceRedtailBox;
                break;
            case BOX_TYPE.FIZARD_BOX:
                imgBox.sprite = spFizardBox;
                imgFace.sprite = spFaceFizardBox;
                imgFaceVariable.sprite = spFaceFizardBox;
                break;
            case BOX_TYPE.PROXIMO_BOX:
                imgBox.sprite = spProximoBox;
                imgFace.sprite = spFaceProximoBox;
                imgFaceVariable.sprite = spFaceProximoBox;
                break;
            case BOX_TYPE.TEMPEST_BOX:
                imgBox.sprite = spTempestBox;
                imgFace.sprite = spFaceTempestBox;
                imgFaceVariable.sprite = spFaceTempestBox;
                break;
            case BOX_TYPE.CORVUS_BOX:
                imgBox.sprite = spCorvusBox;
                imgFace.sprite = spFaceCorvusBox;
                imgFaceVariable.sprite = spFaceCorvusBox;
                break;
            case BOX_TYPE.CRYO_BOX:
                imgBox.sprite = spCryoBox;
                imgFace.sprite = spFaceCryoBox;
                imgFaceVariable.sprite = spFaceCryoBox;
                break;
        }
    }

    #endregion

    #region tooltip
    /// <summary>
    /// Ignored until the reveal step; the tooltip object is created once under this popup and
    /// reused afterwards.
    /// </summary>
    void ShowToolTip(int id)
    {
        if(!enableShowTip)
        {
            return;
        }

        UIReward item = listRw[id];

        if (toolTip == null)
        {
            toolTip = Instantiate(prefToolTip, transform);
        }

        Tooltip tooltip = toolTip.GetComponent<Tooltip>();
        tooltip.SetHideSelf();
        tooltip.SetHideTouchOut();

        tooltip.SetDelayHide(1);
        // Slots 0, 1 and 2 place the tooltip at x -120, 0 and 120; any other index skips Show but
        // still sets the content.
        switch (id)
        {
            case 0:
                tooltip.Show(new Vector3(-120, 2.5f, 0));
                break;
            case 1:
                tooltip.Show(new Vector3(0, 2.5f, 0));
                break;
            case 2:
                tooltip.Show(new Vector3(120, 2.5f, 0));
                break;
        }

        // The text comes from the localization key that Static.GetTooltipTextby returns for the
        // reward's item.
        tooltip.SetContent(UILocalization.Instance.GetLocalizedValue(Static.GetTooltipTextby(item.itemReward), tooltip.TextContent));
    }

    /// <summary>
    /// The id is not used; the single shared tooltip is deactivated if it exists.
    /// </summary>
    void HideToolTip(int id)
    {
        if(toolTip != null)
            toolTip.SetActive(false);

    }

    #endregion
}
