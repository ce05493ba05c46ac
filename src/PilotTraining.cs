/*
 * Holds six int arrays and a training-card count kept as both int and ObscuredInt; Set and Get
 * copy only that count.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class PilotTraining
{
    /// <summary>
    /// All six arrays start null, since nothing here allocates them.
    /// </summary>
    public int[] gunUpgrade;
    public int[] shield;
    public int[] overload;
    public int[] missile;
    public int[] wealth;
    public int[] drones;
    public int trainingCard;
    public ObscuredInt realTrainingCard;

    public PilotTraining()
    {
    }

    public void Set()
    {
        trainingCard = realTrainingCard;
    }

    public void Get()
    {
        realTrainingCard = trainingCard;
    }
}
