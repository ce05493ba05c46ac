using System;
using UnityEngine;

public class PopupManagerAbi : MonoBehaviour
{
    public static PopupManagerAbi Instance;

    public T CheckInstancePopupPrebab<T>() where T : BasePopup
    {
        throw new NotImplementedException();
    }
}
