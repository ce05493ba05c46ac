/// <summary>
/// Six states numbered 0 to 5 in declaration order, with Idle first and Stunned last.
/// </summary>
public enum AnimatorState
{
    Idle,
    Flying,
    Dead,
    Attack,
    Action,
    Stunned,
}
