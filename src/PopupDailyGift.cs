public class PopupDailyGift : SingletonLayer<PopupDailyGift>
{
}
