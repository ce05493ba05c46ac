using System;

public class PopupLevelConfirm : SingletonLayer<PopupLevelConfirm>
{
    public void ShowPopup(int level, MODE_PLAY mode)
    {
        throw new NotImplementedException();
    }

    public void SetCallBackNextLevel(Action action)
    {
        throw new NotImplementedException();
    }
}
