/// <summary>
/// Two constants, Inform = 0 and Confirm = 1, in declaration order.
/// </summary>
public enum PopupType
{
    Inform,
    Confirm
}
