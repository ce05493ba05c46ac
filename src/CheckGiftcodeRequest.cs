/// <summary>
/// Request data for checking a gift code: the code, an id and a type that defaults to 14.
/// </summary>
public class CheckGiftcodeRequest
{
    public string code;

    public string id;

    public int type = 14;
}
