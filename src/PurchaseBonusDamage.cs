/*
 * Keeps a purchase-driven damage bonus stack, stored through the data keeper, that turns into a
 * damage multiplier on the player ship. Purchases raise the stack, a per-second tick lowers it
 * while in game, and each whole-point drop is saved and reapplied.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class PurchaseBonusDamage : CreateInstance<PurchaseBonusDamage>{
    const int time2P = 2 * 60;
    const float DAME_MAX = 30f;
    float stackOld;
    /// <summary>
    /// -1 marks the stack as not yet loaded.
    /// </summary>
    float stackCur = -1;
    public PurchaseBonusDamage()
    {
    }
    public float GetDamegeBonus() {
        var stack = GameData.Instance.dataKeeper.GetStackPurchaseBonusDamage();
        stackOld = stack;
        // Clamps to 0..30; stored 45 gives 30, while stackOld keeps 45.
        stackCur = stack < DAME_MAX ? stack : DAME_MAX;
        if (stackCur < 0)
            stackCur = 0;
        return stackCur;
    }
    public void ChangeBuffDamage() {
        if (Static.enble_buff_damage_purchase == 1)
        {
            // A bonus of 30 gives a multiplier of 1.3.
            float realdame = 1 + GetDamegeBonus() * (1f / 100f);
            if (GameController.Instance != null && GameController.Instance.PlayerShip != null)
            {
                GameController.Instance.PlayerShip.ShortTermBuffDamage(realdame);
            }
        }
    }
    public void CountStackPer1Second() {

        if (UIPlayerInfor.Instance.isInGame == true)
        {
            if (stackCur > 0)
            {
                // Drops one point per 120 calls.
                stackCur -= 0.008333334f;
                // Saves and rebuffs only when the whole-number part changes.
                if (Math.Floor(stackCur) != Math.Floor(stackOld))
                {
                    stackOld = stackCur;
                    GameData.Instance.dataKeeper.SetStackPurchaseBonusDamage(stackOld);
                    ChangeBuffDamage();
                }
            }
             else if (stackCur == -1)
            {
                stackCur = GameData.Instance.dataKeeper.GetStackPurchaseBonusDamage();
            }
        }
    }
    public void AddStackByPurchase(int price) {
        var stack = GameData.Instance.dataKeeper.GetStackPurchaseBonusDamage();
        // Price 5 adds 20, with no clamp.
        stack += (10 + price * 2);
        stackCur = stack;
        GameData.Instance.dataKeeper.SetStackPurchaseBonusDamage(stack);
    }
    public void SaveStack() {
        if (GameData.Instance.dataKeeper != null && stackCur > 0)
        {
            GameData.Instance.dataKeeper.SetStackPurchaseBonusDamage(stackCur);
        }
    }
}
