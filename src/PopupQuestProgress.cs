public class PopupQuestProgress : SingletonLayer<PopupQuestProgress>
{
}
