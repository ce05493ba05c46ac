using System;
using UnityEngine;

public class ItemPilotTraining : MonoBehaviour
{
    public TRANING_TYPE tranining_type;
    public int LevelTraining;

    public void UpdateUI()
    {
        throw new NotImplementedException();
    }
}
