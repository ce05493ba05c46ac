/// <summary>
/// Item quá tải
/// </summary>
public class OverLoadItem : Item
{
	protected override void Start()
	{
		base.Start();
	}

	protected override void ItemEffect()
	{
		base.ItemEffect();

		// After the shared Item effect, the ship's OverLoad runs, and the localized overload label
		// and sound appear at this item.
		shipController.OverLoad();

		UIInGame.Instance.ShowGetItemText(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_overload), myTransform.position);
		InGameSound.Instance.GetItemSound("overload");
	}
}
