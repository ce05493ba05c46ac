public class UIUpgradeController : SingletonLayer<UIUpgradeController>
{
}
