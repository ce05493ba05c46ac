/// <summary>
/// A MobBehavior whose difficulty comes from the mini-boss scaling.
/// </summary>
public class MinibossBehavior : MobBehavior
{
    public virtual void SetMiniBossScaling(DifficultScaling difficultScaling, float myDifficult)
    {
    }
}
