using System;
using UnityEngine;

public class BMain : MonoBehaviour
{
    public static BMain Instance;

    public void TransferIdLeaderboard(string fbId)
    {
        throw new NotImplementedException();
    }
}
