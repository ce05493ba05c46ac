using System;

public class CreatePopupReceivedGiftCode : CreateInstance<CreatePopupReceivedGiftCode>
{
    public void Close()
    {
        throw new NotImplementedException();
    }
}
