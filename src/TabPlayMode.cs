public class TabPlayMode : SingletonLayer<TabPlayMode>
{
}
