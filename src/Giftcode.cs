/// <summary>
/// A gift code the server accepted; reward is JSON of item name to count.
/// </summary>
public class Giftcode
{
    public string code;
    public GiftcodeType type;
    public string reward;
}
