using System;

public class CreateLeaderboard : CreateInstance<CreateLeaderboard>
{
    public void Init()
    {
        throw new NotImplementedException();
    }

    public bool IsActive()
    {
        throw new NotImplementedException();
    }

    public void CloseBoard()
    {
        throw new NotImplementedException();
    }
}
