using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup layer that shows the fifteen rewards of five opened boxes, and buttons to close or to open
/// one or five more. The buttons appear after the 4.7 s opening.
/// </summary>
public class PopupOpen5Box : SingletonLayer<PopupOpen5Box>
{
    [SerializeField] GameObject loot;
    [SerializeField] GameObject g_button;
    [SerializeField] Text txt_crystal;

    Action actOpen1Another;
    Action actOpen5Another;

    void OnEnable()
    {
        g_button.SetActive(false);
        Invoke(nameof(SetEnableClosePopup), 4.7f);
        txt_crystal.text = GameData.Instance.dataKeeper.Crystal.ToString();
        OutGameSound.Instance.StopSoundTrackHome();
        OutGameSound.Instance.PlaySoundGacha(true);
    }

    void SetEnableClosePopup()
    {
        g_button.SetActive(true);
        OutGameSound.Instance.PlaySoundTrackHome();
    }

    /// <summary>
    /// Reward id fills the id-th child of loot: its Image the reward's frame, child 0 the item and
    /// child 1 the amount.
    /// </summary>
    public void SetContentOpenBox(List<UIReward> listReward, BOX_TYPE type)
    {
        for (int id = 0; id < listReward.Count; id++)
        {
            Transform part_loot = loot.transform.GetChild(id);
            part_loot.GetComponent<Image>().sprite = UIConfig.Instance.GetLootBoxConfig().GetBGReward(listReward[id].itemReward);
            part_loot.GetChild(0).GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteItemWithName(listReward[id].itemReward);
            part_loot.GetChild(1).GetComponent<Text>().text = listReward[id].sumReward.ToString();
        }
    }

    public void SetActOpen1Another(Action act)
    {
        actOpen1Another = act;
    }

    public void SetActOpen5Another(Action act)
    {
        actOpen5Another = act;
    }

    public void ClosePopup_OnClick()
    {
        LayerManager.instance.RemoveLayer<PopupOpen5Box>();
        CheckLiveTime.Instance.ShowNotiCanEvolve();
        OutGameSound.Instance.PlaySoundClickButton();
    }

    public void Open1Another_OnClick()
    {
        LayerManager.instance.RemoveLayer<PopupOpen5Box>();
        actOpen1Another();
    }

    public void Open5Another_OnClick()
    {
        LayerManager.instance.RemoveLayer<PopupOpen5Box>();
        actOpen5Another();
    }
}
