/// <summary>
/// Serializable reward record; the constructor sets only item and amount, leaving type and the
/// three box values zero.
/// </summary>
[System.Serializable]
public class UIReward
{
    public ITEM_NAME itemReward;
    public ITEM_TYPE itemType;
    public int sumReward;
    public int pClassicBox;
    public int pRareBox;
    public int pEpicBox;

    public UIReward(ITEM_NAME itemReward, int sumReward)
    {
        this.itemReward = itemReward;
        this.sumReward = sumReward;
    }
}
