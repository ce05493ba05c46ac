using System;
using UnityEngine;

public class SyncDataManager : MonoBehaviour
{
    public static SyncDataManager Instance;

    public bool HaveUEverSyncFBBefore
    {
        get { throw new NotImplementedException(); }
    }

    public void CheckRestoreFB(Action<bool> callback, string fbId, bool showPopup, int retry)
    {
        throw new NotImplementedException();
    }
}
