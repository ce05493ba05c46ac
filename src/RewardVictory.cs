using System;
using UnityEngine;

public class RewardVictory : MonoBehaviour
{
    public void SetContent(ITEM_NAME item, float value, GOLD_REWARD type)
    {
        throw new NotImplementedException();
    }

    public void BonusGold(bool bonus, GOLD_REWARD type)
    {
        throw new NotImplementedException();
    }
}
