/// <summary>
/// Item khiên
/// </summary>
public class ShieldItem : Item
{
	protected override void Start()
	{
		base.Start();
	}

	protected override void ItemEffect()
	{
		base.ItemEffect();

		// After the shared Item effect, the ship's ShieldUp runs, and the localized shield label
		// and sound appear here.
		shipController.ShieldUp();

		UIInGame.Instance.ShowGetItemText(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_shield), myTransform.position);
		InGameSound.Instance.GetItemSound("shield");
	}
}
