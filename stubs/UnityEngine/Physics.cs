// Stand-in for the Unity engine's physics data. There is no physics engine: the host delivers
// collisions itself (SendMessage "OnCollisionEnter" with a Collision).

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1f;
		/// <summary>Stand-in's record of AddTorque: all torque added so far.</summary>
		public Vector3 addedTorque;

		public void AddTorque(float x, float y, float z)
		{
			addedTorque = addedTorque + new Vector3(x, y, z);
		}
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public float breakForce = float.PositiveInfinity;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}
}
