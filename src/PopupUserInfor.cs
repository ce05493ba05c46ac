/*
 * Fills the player profile popup from saved data each time it is enabled. It shows campaign and
 * endless stats, training-level pips, each owned ship with its level and evolve stars, and a
 * Facebook profile picture when an id is stored. Pressing Escape closes it unless an object named
 * PopupMessage is active. Closing removes the layer through LayerManager and reports the exit to
 * analytics.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupUserInfor : SingletonLayer<PopupUserInfor> {

    [SerializeField] private Transform listShips;
    [SerializeField] private Transform trainingGunUpgrade;
    [SerializeField] private Transform trainingOverload;
    [SerializeField] private Transform trainingShield;
    [SerializeField] private Transform trainingMissile;
    [SerializeField] private Transform trainingWealth;
    [SerializeField] private Transform trainingDrone;

    [SerializeField] private Text lb_campaign_stars;
    [SerializeField] private Text lb_campaign_max_level;
    [SerializeField] private Text lb_endless_highest_wave;
    [SerializeField] private Text lb_campaign_hard_level;

    [SerializeField] private InputField inputText;
    [SerializeField] private Image avatarIcon;
    
    public override void Update() {
        // The base call runs first so the layer's own per-frame work still happens.
        base.Update();
        // GameObject.Find only finds active objects, so Escape is ignored while a PopupMessage is
        // on screen.
        if (Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("PopupMessage") == null) {
            Close_OnClick();
        }
    }

    void OnEnable() {
        // The content is rebuilt on every reopen, but training pips are only ever switched on
        // here, never off.
        LoadContentView();
    }

    public void EditNameOnClick() {
        inputText.ActivateInputField();
    }

    private void LoadContentView() {

        lb_campaign_stars.text = GameData.Instance.dataKeeper.TotalStar.ToString();
        // Adding the number to string.Empty turns it into text.
        lb_campaign_max_level.text = string.Empty + GameData.Instance.dataKeeper.GetLevelMaxCurrent(false);
        lb_endless_highest_wave.text = string.Empty + GameData.Instance.dataKeeper.GetHighestEndlessPassedWave().ToString();
        lb_campaign_hard_level.text = string.Empty + GameData.Instance.dataKeeper.GetLevelMaxCurrent(true);

        // Child 1 of each training row holds the pips, and they are lit from the last index
        // backwards: index = 2 - i, so level 2 lights pips 2 and 1. These indices assume three
        // pips, and the childCount check stops levels above the pip count.
        if (GameData.Instance.dataKeeper.GetGunUpgradeLevel() > 0) {
            for (int i = 0; i < GameData.Instance.dataKeeper.GetGunUpgradeLevel(); i++) {
                if (i < trainingGunUpgrade.GetChild(1).childCount)
                {
                    var index = 2 - i;
                    trainingGunUpgrade.GetChild(1).GetChild(index).gameObject.SetActive(true);
                }
            }
        }

        // Overload, shield, missile, wealth and drone rows below follow the same lighting rule.
        if (GameData.Instance.dataKeeper.GetOverloadLevel() > 0) {
            for (int i = 0; i < GameData.Instance.dataKeeper.GetOverloadLevel(); i++) {
                if (i < trainingOverload.GetChild(1).childCount)
                {
                    var index = 2 - i;
                    trainingOverload.GetChild(1).GetChild(index).gameObject.SetActive(true);
                }
            }
        }

        if (GameData.Instance.dataKeeper.GetShieldLevel() > 0) {
            for (int i = 0; i < GameData.Instance.dataKeeper.GetShieldLevel(); i++) {
                if (i < trainingShield.GetChild(1).childCount)
                {
                    var index = 2 - i;
                    trainingShield.GetChild(1).GetChild(index).gameObject.SetActive(true);
                }
            }
        }

        if (GameData.Instance.dataKeeper.GetMissileLevel() > 0) {
            for (int i = 0; i < GameData.Instance.dataKeeper.GetMissileLevel(); i++) {
                if (i < trainingMissile.GetChild(1).childCount)
                {
                    var index = 2 - i;
                    trainingMissile.GetChild(1).GetChild(index).gameObject.SetActive(true);
                }
            }
        }

        if (GameData.Instance.dataKeeper.GetWealthLevel() > 0) {
            for (int i = 0; i < GameData.Instance.dataKeeper.GetWealthLevel(); i++) {
                if (i < trainingWealth.GetChild(1).childCount)
                {
                    var index = 2 - i;
                    trainingWealth.GetChild(1).GetChild(index).gameObject.SetActive(true);
                }
            }
        }

        if(GameData.Instance.dataKeeper.GetDroneTrainingLevel() > 0)
        {
            for (int i = 0; i < GameData.Instance.dataKeeper.GetDroneTrainingLevel(); i++)
            {
                if (i < trainingDrone.GetChild(1).childCount)
                {
                    var index = 2 - i;
                    trainingDrone.GetChild(1).GetChild(index).gameObject.SetActive(true);
                }
            }
        }

        // Each ship's row is the child of listShips whose index equals its shipId, so the list's
        // child order must match the ship ids.
        var listShipInfo = GameData.Instance.dataKeeper.GetListShips();
        for(int i=0; i< listShipInfo.Count;i++)
        {
            var shipData = listShipInfo[i];

            listShips.GetChild(shipData.shipId).GetChild(0).gameObject.SetActive(true);
            listShips.GetChild(shipData.shipId).GetChild(0).GetComponent<Image>().sprite
                = UIConfig.Instance.GetUpgradeConfig().GetSpriteEvoleShip(shipData.shipId, shipData.evolve);
            int maxEvolveShip = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(shipData.shipId).max_evolve;

            listShips.GetChild(shipData.shipId).GetChild(0).GetChild(0).GetComponent<Text>().text = $"Lv {shipData.level}";

            // Every evolve slot and its fill is cleared first, because the same objects are reused
            // on each open.
            for (int j = 0; j < listShips.GetChild(shipData.shipId).GetChild(0).GetChild(1).childCount; j++)
            {
                listShips.GetChild(shipData.shipId).GetChild(0).GetChild(1).GetChild(j).gameObject.SetActive(false);
                listShips.GetChild(shipData.shipId).GetChild(0).GetChild(1).GetChild(j).GetChild(0).gameObject.SetActive(false);
            }
            // Both loops are inclusive: with max_evolve 2 and evolve 1, three slots are shown and
            // two are filled.
            for (int j = 0; j <= maxEvolveShip; j++)
            {
                listShips.GetChild(shipData.shipId).GetChild(0).GetChild(1).GetChild(j).gameObject.SetActive(true);
            }
            for (int j = 0; j <= shipData.evolve; j++)
            {
                listShips.GetChild(shipData.shipId).GetChild(0).GetChild(1).GetChild(j).GetChild(0).gameObject.SetActive(true);
            }

            // Once the ship's data is shown, child 1 of its row is hidden.
            listShips.GetChild(shipData.shipId).GetChild(1).gameObject.SetActive(false);
        }
        //load fb avatar
        if(!PlayerPrefs.GetString("fbid_leaderboard", string.Empty).Equals(string.Empty)) {
            // A picture is requested only when a Facebook id is saved under fbid_leaderboard. The
            // Graph picture URL is passed to UtilsFunction together with the avatar object to
            // fill.
            var id_fb = PlayerPrefs.GetString("fbid_leaderboard");
            var url = "https://graph.facebook.com/" + id_fb + "/picture?type=large";
            CreateInstance<UtilsFunction>.Instance.LoadSpriteImageFromUrl(url, avatarIcon.gameObject);
        }

    }

    public void Close_OnClick() {
        // The layer is removed before the profile exit is logged to analytics.
        LayerManager.instance.RemoveLayer<PopupUserInfor>();
        AnalyticsManager.Instance.ProfileExit();
    }
}
