/// <summary>
/// Two constants, Start = 0 and End = 1, in declaration order.
/// </summary>
public enum NodeType
{
    Start,
    End
}
