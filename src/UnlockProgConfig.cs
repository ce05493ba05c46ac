/*
 * Builds a lookup from each unlockable feature to the level that opens it, using the level entries
 * of an InventUnLockProgress. It then answers whether a feature is open at a given level and which
 * level it needs.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnlockProgConfig {

   
   
    private InventUnLockProgress _inventUnlock;
    private Dictionary<UNLOCK_PROGRESS , int> dicUnlockLevel;
    public UnlockProgConfig(InventUnLockProgress unlock)
    {
        _inventUnlock = unlock;
        dicUnlockLevel = new Dictionary<UNLOCK_PROGRESS, int>();
        for (int i = 0; i < _inventUnlock.listUnlockConfig.Count; i++)
        {
            UnlockConfig unlockConfig = _inventUnlock.listUnlockConfig[i];
            for (int j = 0; j < unlockConfig.listUnlock.Count; j++)
            {
                // Dictionary.Add throws if the same feature appears under two levels, so each
                // feature must be listed only once.
                dicUnlockLevel.Add(unlockConfig.listUnlock[j], unlockConfig.level);
            }
            
        }
    }
    // kiểm tra unlock tính năng, nếu mở khóa được => trả về true | ngược lại => false
    public bool CheckAbleUnlockProgression(UNLOCK_PROGRESS unlProg, int curLevel)
    {
        // A feature listed at level 5 is open at curLevel 5 or above. A feature with no entry is
        // locked unless Static.isUnlockAll is set.
        if (dicUnlockLevel.ContainsKey(unlProg) && dicUnlockLevel[unlProg] <= curLevel)
        {
            return true;
        } 
        else if (Static.isUnlockAll)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    // lấy level cần để unlock tính năng ; nếu ko có ==> trả về 0
    public int GetUnlockProgression(UNLOCK_PROGRESS unlProg)
    {
        // A feature with no entry returns 0, the same value as one listed at level 0.
        if (dicUnlockLevel.ContainsKey(unlProg))
        {
            return dicUnlockLevel[unlProg];
        }
        
        return 0;
    }
    /// <summary>
    /// Performs the same lookup as GetUnlockProgression.
    /// </summary>
    public int GetLevelUnlockProgress(UNLOCK_PROGRESS unlockProgress)
    {
        if (dicUnlockLevel.ContainsKey(unlockProgress))
        {
            return dicUnlockLevel[unlockProgress];
        }

        return 0;
    }
}
