/// <summary>
/// Item nam châm
/// </summary>
public class MagnetItem : Item
{
	protected override void Start()
	{
		base.Start();
	}

	protected override void ItemEffect()
	{
		base.ItemEffect();

		// After the shared Item effect, the ship gets MagnetUpgrade, and the localized magnet
		// label and sound appear at this item.
		shipController.MagnetUpgrade();

		UIInGame.Instance.ShowGetItemText(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_magnet), myTransform.position);
		InGameSound.Instance.GetItemSound("magnet");
	}
}
