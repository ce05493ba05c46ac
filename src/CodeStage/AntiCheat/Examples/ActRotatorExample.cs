namespace CodeStage.AntiCheat.Examples
{
	using UnityEngine;

	/// <summary>
	/// It's just simple object rotator, to look at Speed Hack Detector work =)
	/// </summary>
	[AddComponentMenu("")]
	public class ActRotatorExample : MonoBehaviour
	{
		[Range(1f, 100f)] public float speed = 5f;

		private void Update ()
		{
			// Scaling by deltaTime makes speed degrees per second, so 5 turns 50 degrees in 10
			// seconds.
			transform.Rotate(0, speed * Time.deltaTime, 0);
		}
	}
}
