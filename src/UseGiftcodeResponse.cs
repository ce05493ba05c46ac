/// <summary>
/// Server reply to using a gift code, holding a status value and the gift code data.
/// </summary>
public class UseGiftcodeResponse
{
    public int status;
    public Giftcode data;
}
