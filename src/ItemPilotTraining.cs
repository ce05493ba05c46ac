using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One training step in the grid: its own Image shows the slot and child 0 the card, both lit once
/// the step is learned.
/// </summary>
public class ItemPilotTraining : MonoBehaviour
{
    public TRANING_TYPE tranining_type;
    public int LevelTraining;

    void Start()
    {
        UpdateUI();
    }

    public void UpdateUI()
    {
        PilotTraningConfig config = UIConfig.Instance.GetPilotTrainingConfig().GetTrainingConfig(tranining_type, LevelTraining);
        bool learned = TabPilotTraining.GetLevelPilotTraining(tranining_type) >= LevelTraining;
        GetComponent<Image>().sprite = learned ? config.spSlotActive : config.spSlotDeActive;
        transform.GetChild(0).GetComponent<Image>().sprite = learned ? config.spItemActive : config.spItemDeActive;
    }
}
