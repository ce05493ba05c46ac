/// <summary>
/// Hit box for a mini boss; it adds nothing to BossHitBox.
/// </summary>
public class MiniBossHitBox : BossHitBox
{
}
