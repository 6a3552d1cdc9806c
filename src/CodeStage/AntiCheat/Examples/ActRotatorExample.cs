using UnityEngine;

namespace CodeStage.AntiCheat.Examples
{
	/// <summary> Rotates gameObject where it attached. </summary>
	[AddComponentMenu( "" )]
	public class ActRotatorExample : MonoBehaviour
	{
		[Range( 1, 100 )]
		public float speed = 5f;

		private void Update()
		{
			// Speed is in degrees per second around the Y axis.
			transform.Rotate( 0, speed * Time.deltaTime, 0 );
		}
	}
}
