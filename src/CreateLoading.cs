using System;

public class CreateLoading : CreateInstance<CreateLoading>
{
    public void Close()
    {
        throw new NotImplementedException();
    }
}
