using UnityEngine;

public class Item : MonoBehaviour
{
    protected Transform myTransform;
    protected ShipController shipController;

    protected virtual void Start()
    {
        throw new System.NotImplementedException();
    }

    protected virtual void ItemEffect()
    {
        throw new System.NotImplementedException();
    }
}
