using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward row of a result popup: the item and its amount. A gold bonus credits the amount once
/// more and shows it doubled.
/// </summary>
public class RewardVictory : MonoBehaviour
{
    [SerializeField] private Text lb_value;
    private ITEM_NAME item;
    private float value;

    public void SetContent(ITEM_NAME item, float value, GOLD_REWARD type)
    {
        this.item = item;
        this.value = value;
        lb_value.text = Static.FormatNumberAddChar((int)value, ",");
    }

    public void BonusGold(bool bonus, GOLD_REWARD type)
    {
        if (!bonus)
        {
            return;
        }
        UIPlayerInfor.Instance.AddReward(item, (int)value);
        SetContent(item, value * 2, type);
    }
}
