/*
 * Drives a pilot-training panel in which each child ItemPilotTraining button selects a training
 * type and level, and the panel then shows that entry's name, description, card cost, sprites and
 * learn state. Start wires the item buttons, the language-change event and the tooltip, then
 * selects gun training level 1. ItemOnClick stores the selection and the card cost, which
 * Learn_OnClick later spends to raise the saved level before it redraws the items and the panel.
 * TrainingConfig picks one level's config out of an inventory's per-type lists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TabPilotTraining : MonoBehaviour
{

    [SerializeField] private Text txt_sum_card;
    [SerializeField] private Text txt_card_require;
    [SerializeField] private Text txt_name_training;
    [SerializeField] private Text txt_title_btn_learn;
    [SerializeField] private Text txt_desc_training;
    [SerializeField] private Text txt_status_learned;

    [SerializeField] private Image img_cur_card;
    [SerializeField] private Image img_cur_slot_card;
    [SerializeField] private Button btnLearn;
    [SerializeField] private Animation aniLearning;

    [SerializeField] private GameObject firstCell;
    [SerializeField] private GameObject areaToolTip;
    [SerializeField] private GameObject prefabToolTip;
    private GameObject toolTip;
    /// <summary>
    /// The current selection; OnEnable, the language handler and Learn_OnClick all redraw or act on
    /// it.
    /// </summary>
    TRANING_TYPE curTrainingType;
    int curLevel;
    /// <summary>
    /// Card cost of the selected level, cached by ItemOnClick and passed to the level-up call in
    /// Learn_OnClick.
    /// </summary>
    int cardRequire;
    /// <summary>
    /// Stays false until Start has run, because OnEnable fires before Start on first activation,
    /// when the buttons and selection are not yet set up.
    /// </summary>
    private bool isContenteLoaded = false;
    Vector3 posDefaultSelected;
    [SerializeField] TutFocusController pilotTrainingTutFocusController;
    [SerializeField] TutFocusController pilotTrainingTutGunupdate;

    // Use this for initialization
    void Start()
    {
        ItemPilotTraining[] list = gameObject.GetComponentsInChildren<ItemPilotTraining>();

        foreach (ItemPilotTraining itm in list)
        {
            // Each lambda gets its own itm, since a foreach variable is captured per iteration, so
            // every button reports its own type and level.
            itm.gameObject.GetComponent<Button>().onClick.AddListener(() => { ItemOnClick(itm.tranining_type, itm.LevelTraining); });
        }

        EventDispatcher.Instance.RegisterListener(EventID.CHANGE_LANG, (arg)=>{
             // Redraws the same selection so localized texts switch to the new language.
             ItemOnClick(curTrainingType, curLevel);
        });
        
        areaToolTip.GetComponent<BuffTooltip>().SetDelegateEvent(ShowToolTip, HideToolTip, 0);

        curTrainingType = TRANING_TYPE.PILOT_GUN;
        curLevel = 1;
        ItemOnClick(curTrainingType, curLevel);
        isContenteLoaded = true;
    }

    void ShowToolTip(int id)
    {
        if (toolTip == null)
        {
            // Created once, parented to this panel, and reused on later shows.
            toolTip = Instantiate(prefabToolTip, transform);
        }

        toolTip.GetComponent<Tooltip>().SetHideSelf();
        toolTip.GetComponent<Tooltip>().SetHideTouchOut();
        toolTip.GetComponent<Tooltip>().SetContent(UILocalization.Instance.GetLocalizedValue("txt_pilot_tooltip", toolTip.GetComponent<Tooltip>().TextContent));

        toolTip.GetComponent<Tooltip>().Show(new Vector3(0, 2f, 0));
    }

    void HideToolTip(int id)
    {
        // Hides after a two-second delay; relies on ShowToolTip having created toolTip first.
        toolTip.GetComponent<Tooltip>().SetDelayHide(2f);
    }

    void OnEnable()
    {
        if (isContenteLoaded)
        {
            ItemOnClick(curTrainingType, curLevel);
        }

    }

    void OnDisable()
    {
        if (toolTip != null)
        {
            // Hides the shared tooltip so it is not left showing while the panel is inactive.
            toolTip.SetActive(false);
        }

    }


    void ItemOnClick(TRANING_TYPE type, int levelSelect)
    {
        ItemPilotTraining[] list = gameObject.GetComponentsInChildren<ItemPilotTraining>();
        foreach (ItemPilotTraining itm in list)
        {
            if (itm.tranining_type == type && itm.LevelTraining == levelSelect)
            {
                // The fourth child of the item whose type and level both match is shown, and that
                // child is hidden on every other item, so only the selected item shows it.
                itm.transform.GetChild(3).gameObject.SetActive(true);
            }
            else
            {
                itm.transform.GetChild(3).gameObject.SetActive(false);
            }
        }

        curTrainingType = type;
        curLevel = levelSelect;
        int levelCurrTraining = GetLevelPilotTraining(type);
        PilotTraningConfig config = UIConfig.Instance.GetPilotTrainingConfig().GetTrainingConfig(type, levelSelect);
        cardRequire = config.cardRequire;
        int sumTrainingCard = GameData.Instance.dataKeeper.TrainingCardAmount;

        // A level counts as learned when the saved level has reached it; for example, saved level
        // 3 marks levels 1 to 3 learned.
        if (levelCurrTraining >= levelSelect)
        {
            btnLearn.gameObject.SetActive(false);
            txt_status_learned.gameObject.SetActive(true);
            txt_status_learned.color = new Color(0.3f, 1f, 0.34f, 1f);
            txt_status_learned.text = UILocalization.Instance.GetLocalizedValue("txt_pilot_note_learn", txt_status_learned);
            img_cur_card.sprite = config.spItemActive;
            img_cur_slot_card.sprite = config.spSlotActive;
        }
        else if (levelCurrTraining < levelSelect)
        {
            txt_card_require.text = cardRequire.ToString();
            // Only the next level can be learned: with saved level 2, selecting 3 shows the
            // button, while selecting 4 hides it and shows the red learn-previous note.
            if (levelCurrTraining == levelSelect - 1)
            {
                btnLearn.gameObject.SetActive(true);
                txt_status_learned.gameObject.SetActive(false);
            }
            else
            {
                btnLearn.gameObject.SetActive(false);
                txt_status_learned.gameObject.SetActive(true);
                txt_status_learned.text = UILocalization.Instance.GetLocalizedValue("txt_pilot_note_learn_previous", txt_status_learned);
                txt_status_learned.color = new Color(0.9f, 0f, 0f, 1f);
            }

            // For example, a cost of 5 with 3 cards disables the button and turns the cost and
            // button title red; with 5 or more it is enabled.
            if (cardRequire <= sumTrainingCard)
            {
                btnLearn.interactable = true;
                txt_title_btn_learn.color = new Color(1f, 1f, 1f, 1f);
                txt_card_require.color = new Color(1f, 1f, 1f, 1f);
                pilotTrainingTutFocusController.gameObject.SetActive(true);
            }
            else
            {
                btnLearn.interactable = false;
                txt_title_btn_learn.color = new Color(0.9f, 0f, 0f, 1f);
                txt_card_require.color = new Color(0.9f, 0f, 0f, 1f);
                pilotTrainingTutFocusController.gameObject.SetActive(false);
            }

            img_cur_card.sprite = config.spItemDeActive;
            img_cur_slot_card.sprite = config.spSlotDeActive;
        }

        txt_sum_card.text = sumTrainingCard.ToString();
        txt_desc_training.text = UILocalization.Instance.GetLocalizedValue(config.descTraining, txt_desc_training);
        // The localized name acts as a format string, and curLevel fills its first placeholder.
        txt_name_training.text = string.Format(UILocalization.Instance.GetLocalizedValue(config.nameTraining, txt_name_training), curLevel);

        if (type == TRANING_TYPE.PILOT_GUN && levelSelect == 1)
        {
            // Selecting gun level 1, which Start does by default, advances the gun-upgrade
            // tutorial.
            pilotTrainingTutGunupdate.ChangeTutorialStep();
        }
    }

    /// <summary>
    /// Reads the saved level for a training type; any type not listed in the switch gives 0.
    /// </summary>
    public static int GetLevelPilotTraining(TRANING_TYPE tranining_type)
    {
        int result = 0;
        switch (tranining_type)
        {
            case TRANING_TYPE.PILOT_GUN:
                result = GameData.Instance.dataKeeper.GetGunUpgradeLevel();
                break;
            case TRANING_TYPE.PILOT_OVERLOAD:
                result = GameData.Instance.dataKeeper.GetOverloadLevel();
                break;
            case TRANING_TYPE.PILOT_SHIELD:
                result = GameData.Instance.dataKeeper.GetShieldLevel();
                break;
            case TRANING_TYPE.PILOT_MISSILE:
                result = GameData.Instance.dataKeeper.GetMissileLevel();
                break;
            case TRANING_TYPE.PILOT_WEALTH:
                result = GameData.Instance.dataKeeper.GetWealthLevel();
                break;
            case TRANING_TYPE.PILOT_DRONES:
                result = GameData.Instance.dataKeeper.GetPilotDroneLevel();
                break;
        }
        return result;
    }

    /// <summary>
    /// Does not check cost or level itself; it uses curTrainingType and cardRequire from the last
    /// ItemOnClick, which only makes the button visible and clickable when the level is next in
    /// line and affordable.
    /// </summary>
    public void Learn_OnClick()
    {
        pilotTrainingTutFocusController.ChangeTutorialStep();
        GameData.Instance.dataKeeper.AddTutorialSuccess(TutorialData.PilotTraining);
        switch (curTrainingType)
        {
            case TRANING_TYPE.PILOT_GUN:
                // Each level-up call receives cardRequire as its argument.
                GameData.Instance.dataKeeper.GunUpgradeLevelUp(cardRequire);
                break;
            case TRANING_TYPE.PILOT_OVERLOAD:
                GameData.Instance.dataKeeper.OverloadLevelUp(cardRequire);
                break;
            case TRANING_TYPE.PILOT_SHIELD:
                GameData.Instance.dataKeeper.ShieldLevelUp(cardRequire);
                break;
            case TRANING_TYPE.PILOT_MISSILE:
                GameData.Instance.dataKeeper.MissileLevelUp(cardRequire);
                break;
            case TRANING_TYPE.PILOT_WEALTH:
                GameData.Instance.dataKeeper.WealthLevelUp(cardRequire);
                break;
            case TRANING_TYPE.PILOT_DRONES:
                GameData.Instance.dataKeeper.DronesLevelUp(cardRequire);
                break;
        }

        ItemPilotTraining[] list = gameObject.GetComponentsInChildren<ItemPilotTraining>();
        foreach (ItemPilotTraining itm in list)
        {
            // Items redraw themselves first so their look reflects the new saved level.
            itm.UpdateUI();
        }

        // Redrawing the same selection now takes the learned branch, since the saved level has
        // reached curLevel.
        ItemOnClick(curTrainingType, curLevel);
        aniLearning.Play();

        AnalyticsManager.Instance.PilotLearn(curTrainingType.ToString());
    }

}

public class TrainingConfig
{
    private InventPilotTraining invent;

    public TrainingConfig(InventPilotTraining invent)
    {
        this.invent = invent;
    }

    /// <summary>
    /// Copies the list for the given type and returns the first entry whose level equals
    /// levelTraining, or the default value when no entry matches or the type has no case;
    /// ItemOnClick reads the result's fields directly, so it expects a match.
    /// </summary>
    public PilotTraningConfig GetTrainingConfig(TRANING_TYPE type, int levelTraining)
    {
        var listPilotConfig = new List<PilotTraningConfig>();
        switch (type)
        {
            case TRANING_TYPE.PILOT_GUN:
                listPilotConfig.AddRange(invent.listGunConfig);
                break;
            case TRANING_TYPE.PILOT_MISSILE:
                listPilotConfig.AddRange(invent.listMissileConfig);
                break;
            case TRANING_TYPE.PILOT_OVERLOAD:
                listPilotConfig.AddRange(invent.listOverLoadConfig);
                break;
            case TRANING_TYPE.PILOT_SHIELD:
                listPilotConfig.AddRange(invent.listShieldConfig);
                break;
            case TRANING_TYPE.PILOT_WEALTH:
                listPilotConfig.AddRange(invent.listWealthConfig);
                break;
            case TRANING_TYPE.PILOT_DRONES:
                listPilotConfig.AddRange(invent.listDronesConfig);
                break;
        }

        return listPilotConfig.Where(iCfg => iCfg.level.Equals(levelTraining)).FirstOrDefault();
    }
}
