using System;
using UnityEngine;

public class ChangeSlotColor : MonoBehaviour
{
    public void UpdateImageSlotItem(ITEM_NAME item)
    {
        throw new NotImplementedException();
    }
}
