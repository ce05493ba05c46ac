/// <summary>
/// Serializable slot whose Copy method takes over another slot's placeHolder.
/// </summary>
[System.Serializable]
public class EnemySlot
{
    public int placeHolder;

    public EnemySlot()
    {
    }

    public void Copy(EnemySlot other)
    {
        placeHolder = other.placeHolder;
    }
}
