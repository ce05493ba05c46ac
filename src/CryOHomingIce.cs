public class CryOHomingIce : Flare
{
}
