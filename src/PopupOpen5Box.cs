using System;
using System.Collections.Generic;

public class PopupOpen5Box : SingletonLayer<PopupOpen5Box>
{
    public void SetContentOpenBox(List<UIReward> rewards, BOX_TYPE boxType)
    {
        throw new NotImplementedException();
    }

    public void SetActOpen1Another(Action action)
    {
        throw new NotImplementedException();
    }

    public void SetActOpen5Another(Action action)
    {
        throw new NotImplementedException();
    }
}
