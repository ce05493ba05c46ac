using System;

public class CreateCredits : CreateInstance<CreateCredits>
{
    public void Init()
    {
        throw new NotImplementedException();
    }
}
