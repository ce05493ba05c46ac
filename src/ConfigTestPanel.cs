/*
 * Debug panel that overwrites saved player data from text fields. ApplyButton handles each
 * non-empty field in a fixed order: gold, crystal, level unlock, ship unlocks, pilot cards, ship
 * pieces and drone parts. It writes each value through GameData.Instance.dataKeeper, clears that
 * field, and then shows an "Applied" toast. LoadButton hides the panel and runs the callback given
 * to SetLoadCallBack, so SetLoadCallBack must be called first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ConfigTestPanel : MonoBehaviour
{
    /// <summary>
    /// ApplyButton skips any empty field. A non-empty field must hold integer text, or
    /// comma-separated integers for ship unlocks.
    /// </summary>
    [SerializeField]
    private InputField goldIF, crystalIF, levelUnlockIF, shipUnlockIF, pilotCardIF, allPieceIF, allDronePieceIF;
    private System.Action loadAction;

    private void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Keeps the level field between 1 and 104, so 0 becomes 1 and 250 becomes 104. Empty or
    /// non-numeric text makes int.Parse throw.
    /// </summary>
    private void OnLevelUnlockIFValueChange()
    {
        int unlock = int.Parse(levelUnlockIF.text);
        unlock = Mathf.Clamp(unlock, 1, 104);
        levelUnlockIF.text = unlock.ToString();
    }

    public void ClearButton()
    {
        GameData.Instance.ClearUserData();
    }

    public void ApplyButton()
    {
        // Each field is cleared right after its write. If int.Parse throws on a later field, the
        // earlier fields stay saved and cleared, the rest keep their text, and no toast appears.
        if (!goldIF.text.Equals(string.Empty))
        {
            int gold = int.Parse(goldIF.text);
            // Passes the difference from the current amount: with 500 held and 1200 typed the call
            // gets 700, and with 100 typed it gets -400.
            GameData.Instance.dataKeeper.AddGold(gold - GameData.Instance.dataKeeper.Gold);            
            goldIF.text = string.Empty;
        }
        if (!crystalIF.text.Equals(string.Empty))
        {
            int crystal = int.Parse(crystalIF.text);
            GameData.Instance.dataKeeper.AddCrystal(crystal - GameData.Instance.dataKeeper.Crystal);
            crystalIF.text = string.Empty;
        }
        if (!levelUnlockIF.text.Equals(string.Empty))
        {
            int unlock = int.Parse(levelUnlockIF.text);
            // Here 0 is allowed, and the one value sets both play progress and the unlocked level.
            unlock = Mathf.Clamp(unlock, 0, 104);
            GameData.Instance.dataKeeper.SetCurrentPlayProgress(unlock);
            GameData.Instance.dataKeeper.SetCurrentLevelUnlock(unlock);
            levelUnlockIF.text = string.Empty;
        }
        if (!shipUnlockIF.text.Equals(string.Empty))
        {
            // "0,3,9" gives indexes 0, 3 and 9, and 9 is skipped below. A blank entry such as
            // "1,,2" makes int.Parse throw before any ship is unlocked.
            var str = shipUnlockIF.text.Split(',');
            int[] indexes = str.Select(int.Parse).ToArray();
            Dictionary<int, SHIP_NAME> dict = new Dictionary<int, SHIP_NAME>()
            {
                { 0, SHIP_NAME.VALIANT },
                { 1, SHIP_NAME.SPITFIRE },
                { 2, SHIP_NAME.REDTAIL },
                { 3, SHIP_NAME.FIZARD },
                { 4, SHIP_NAME.PROXIMO },
                { 5, SHIP_NAME.TEMPEST },
                { 6, SHIP_NAME.CORVUS },
                { 7, SHIP_NAME.CRYO },
            };
            foreach (var index in indexes)
            {
                // This range matches the eight keys of dict, so dict[index] cannot throw.
                if (index >=0 && index <= 7)
                {
                    GameData.Instance.dataKeeper.AddUnlockShip(index, dict[index]);
                }
            }
            shipUnlockIF.text = string.Empty;
        }
        if (!pilotCardIF.text.Equals(string.Empty))
        {
            int pc = int.Parse(pilotCardIF.text);
            // Uses the same difference approach as gold, measured against TrainingCardAmount.
            GameData.Instance.dataKeeper.EarnTrainingCard(pc - GameData.Instance.dataKeeper.TrainingCardAmount);
            pilotCardIF.text = string.Empty;
        }
        if (!allPieceIF.text.Equals(string.Empty))
        {
            int pc = int.Parse(allPieceIF.text);
            // Sets the same count on all eight ship piece items, keyed by each enum name as a
            // string; it does not add to them. The drone parts below are set the same way.
            GameData.Instance.dataKeeper.SetItemQuantity(ITEM_NAME.VALIANT_PIECES.ToString(), pc);
            GameData.Instance.dataKeeper.SetItemQuantity(ITEM_NAME.SPITFIRE_PIECES.ToString(), pc);
            GameData.Instance.dataKeeper.SetItemQuantity(ITEM_NAME.REDTAIL_PIECES.ToString(), pc);
            GameData.Instance.dataKeeper.SetItemQuantity(ITEM_NAME.FIZARD_PIECES.ToString(), pc);
            GameData.Instance.dataKeeper.SetItemQuantity(ITEM_NAME.PROXIMO_PIECES.ToString(), pc);
            GameData.Instance.dataKeeper.SetItemQuantity(ITEM_NAME.TEMPEST_PIECES.ToString(), pc);
            GameData.Instance.dataKeeper.SetItemQuantity(ITEM_NAME.CORVUS_PIECES.ToString(), pc);
            GameData.Instance.dataKeeper.SetItemQuantity(ITEM_NAME.CRYO_PIECES.ToString(), pc);
            allPieceIF.text = string.Empty;
        }
        if (!allDronePieceIF.text.Equals(string.Empty))
        {
            int pc = int.Parse(allDronePieceIF.text);
            GameData.Instance.dataKeeper.SetItemQuantity(ITEM_NAME.FALCON_PART.ToString(), pc);
            GameData.Instance.dataKeeper.SetItemQuantity(ITEM_NAME.GROSBEAK_PART.ToString(), pc);
            GameData.Instance.dataKeeper.SetItemQuantity(ITEM_NAME.KESTREL_PART.ToString(), pc);
            GameData.Instance.dataKeeper.SetItemQuantity(ITEM_NAME.NIGHTHAWK_PART.ToString(), pc);
            GameData.Instance.dataKeeper.SetItemQuantity(ITEM_NAME.HORNET_PART.ToString(), pc);
            allDronePieceIF.text = string.Empty;
        }
        ToastMessage.Instance.showToastOnUiThread("Applied");
    }

    public void LoadButton()
    {
        // The panel is deactivated before the callback runs, so a callback that reactivates it
        // leaves it shown.
        this.gameObject.SetActive(false);
        loadAction();
    }

    public void SetLoadCallBack(System.Action action)
    {
        loadAction = action;
    }
}
