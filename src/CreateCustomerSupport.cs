using System;

public class CreateCustomerSupport : CreateInstance<CreateCustomerSupport>
{
    public void Init()
    {
        throw new NotImplementedException();
    }
}
