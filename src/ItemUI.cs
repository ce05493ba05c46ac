/*
 * Shows a countdown icon for each of the magnet, overload and shield power-ups and empties its
 * fill as the effect runs out. Each starter stores a remaining time and, unless only resetting,
 * shows the icon and starts a coroutine that redraws the fill every frame and hides the icon at
 * zero. A reset just overwrites the time the running coroutine reads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Quản lý hiển thị item ở dưới
/// </summary>
public class ItemUI : MonoBehaviour
{
	static ItemUI instance;
	public static ItemUI Instance { get { return instance; } }

	[SerializeField] Transform magnetCoolDown;
	[SerializeField] Transform powerUpCoolDown;        
	[SerializeField] Transform overLoadCoolDown;
	[SerializeField] Transform shieldCoolDown;
	[SerializeField] Image magnetCoolDownImage;
	[SerializeField] Image powerUpCoolDownImage;	
	[SerializeField] Image overLoadCoolDownImage;
	[SerializeField] Image shieldCoolDownImage;

	float magnetCoolDownTime;
	float powerUpCoolDownTime;
	float overLoadCoolDownTime;
	float shieldCoolDownTime;

	void Awake()
    {
        instance = this;
	}

	/// <summary>
	/// With reset true a countdown is expected to be running already, so only its time changes; in
	/// both cases the icon is moved first among its siblings.
	/// </summary>
	public void MagnetCoolDown(float time, bool reset = false)
	{
		this.magnetCoolDownTime = time;

		if (!reset)
		{
			magnetCoolDown.gameObject.SetActive(true);
			StartCoroutine("MagnetCD");
		}

		magnetCoolDown.SetAsFirstSibling();
	}

	IEnumerator MagnetCD()
	{
		// Captured once, so after a reset the fill is still measured against this first value;
		// e.g. 10 s captured and 5 s left draws half.
		float maxCoolDownTime = magnetCoolDownTime;

		do
		{
			magnetCoolDownImage.fillAmount = magnetCoolDownTime / maxCoolDownTime;
			// The rate scales the speed: at 2, a 10 s countdown ends after about 5 real seconds.
			magnetCoolDownTime -= Time.deltaTime * GameController.Instance.powerupCountDownRate;

			yield return null;
		}
		while (magnetCoolDownTime > 0);

		magnetCoolDown.gameObject.SetActive(false);
	}

	/// <summary>
	/// Dừng coroutine
	/// </summary>
	public void CancelMagnetCoolDown()
	{
		// The coroutine runs on this component, not on the icon, so it is stopped here by the name
		// it was started with; a countdown started later in the same frame then runs alone.
		StopCoroutine("MagnetCD");
		magnetCoolDownTime = 0;
		magnetCoolDown.gameObject.SetActive(false);
	}

	public void OverLoadCoolDown(float time, bool reset = false)
	{
		this.overLoadCoolDownTime = time;

		if (!reset)
		{
			overLoadCoolDown.gameObject.SetActive(true);
			StartCoroutine(OverLoadCD());
		}

		overLoadCoolDown.SetAsFirstSibling();
	}

	IEnumerator OverLoadCD()
	{
		float maxCoolDownTime = overLoadCoolDownTime;

		do
		{
			overLoadCoolDownImage.fillAmount = overLoadCoolDownTime / maxCoolDownTime;
			overLoadCoolDownTime -= Time.deltaTime * GameController.Instance.powerupCountDownRate;

			yield return null;
		}
		while (overLoadCoolDownTime > 0);

		overLoadCoolDown.gameObject.SetActive(false);
	}

	/// <summary>
	/// Nothing is stopped here; with the time zeroed, OverLoadCD leaves its loop on its next resume
	/// and hides the icon.
	/// </summary>
	public void CancelOverloadCoolDown()
	{
		overLoadCoolDownTime = 0;
		overLoadCoolDown.gameObject.SetActive(false);
	}

	public void ShieldCoolDown(float time, bool reset = false)
	{
		this.shieldCoolDownTime = time;

		if (!reset)
		{
			shieldCoolDown.gameObject.SetActive(true);
			StartCoroutine(ShieldCD());
		}

		shieldCoolDown.SetAsFirstSibling();
	}

	IEnumerator ShieldCD()
	{
		float maxCoolDownTime = shieldCoolDownTime;

		do
		{
			shieldCoolDownImage.fillAmount = shieldCoolDownTime / maxCoolDownTime;
			shieldCoolDownTime -= Time.deltaTime * GameController.Instance.powerupCountDownRate;

			yield return null;
		}
		while (shieldCoolDownTime > 0);

		shieldCoolDown.gameObject.SetActive(false);
	}
}
