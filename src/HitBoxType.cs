/// <summary>
/// Two constants, Invunerable = 0 and Vunerable = 1, in declaration order.
/// </summary>
public enum HitBoxType
{
    Invunerable,
    Vunerable
}
