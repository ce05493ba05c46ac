public class Giftcode
{
}
