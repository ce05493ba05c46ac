using System;

public static class UniLocalNotification
{
    public static void Initialize()
    {
        throw new NotImplementedException();
    }
}
