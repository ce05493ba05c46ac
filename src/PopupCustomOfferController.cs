using System;
using System.Collections.Generic;

public class PopupCustomOfferController : SingletonLayer<PopupCustomOfferController>
{
    public List<ItemCrystalsPacksData> GetListItemCanOffer(ScreenOffer screen)
    {
        throw new NotImplementedException();
    }

    public void ShowPopupCustomOffer(ScreenOffer screen)
    {
        throw new NotImplementedException();
    }
}
