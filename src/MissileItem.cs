/// <summary>
/// Item dạn pháo hoa
/// </summary>
public class MissileItem : Item
{
	protected override void Start()
	{
		base.Start();
	}

	protected override void ItemEffect()
	{
		base.ItemEffect();

		// After the shared Item effect, the ship's ShootMissle runs, and the localized missile
		// label and sound appear at this item.
		shipController.ShootMissle();

		UIInGame.Instance.ShowGetItemText(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_missile), myTransform.position);
		InGameSound.Instance.GetItemSound("missile");
	}
}
