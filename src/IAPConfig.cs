/*
 * Read-only lookups over the product list held by an InventoryIAP: by position, or by product name
 * for its config or its reward list.
 */
using System.Collections.Generic;
using UnityEngine;

public class IAPConfig
{
    private InventoryIAP _inventIAP;

    public IAPConfig(InventoryIAP inventIAP)
    {
        _inventIAP = inventIAP;
    }

    public List<ProductConfig> GetListProduct()
    {
        return _inventIAP.listIAP;
    }

    public string GetKeyProduct(int id)
    {
        string key = string.Empty;

        // An id at or past the end of the list yields an empty key instead of throwing.
        if (id < _inventIAP.listIAP.Count)
        {
            key = _inventIAP.listIAP[id].nameProduct;
        }

        return key;
    }

    public List<UIReward> GetListRewardItem(string nameProduct)
    {
        List<UIReward> result = new List<UIReward>();

        // Scans every product, so with duplicate names the last match wins; no match returns a new
        // empty list.
        foreach (ProductConfig product in _inventIAP.listIAP)
        {
            if (product.nameProduct.Equals(nameProduct))
            {
                result = product.listReward;
            }
        }

        return result;
    }

    public ProductConfig GetProductConfig(string nameProduct)
    {
        // Stays null when no product has the given name.
        ProductConfig result = null;

        foreach (ProductConfig product in _inventIAP.listIAP)
        {
            if (product.nameProduct.Equals(nameProduct))
            {
                result = product;
            }
        }

        return result;
    }
}
