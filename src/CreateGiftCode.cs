using System;

public class CreateGiftCode : CreateInstance<CreateGiftCode>
{
    public void Init()
    {
        throw new NotImplementedException();
    }
}
