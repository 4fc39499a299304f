// Part of the engine stand-in: physics is plain state; bodies keep what is set, forces change velocity only, and nothing moves by itself.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum ConfigurableJointMotion { Locked, Limited, Free }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1f;
		public bool isKinematic, useGravity = true, detectCollisions = true;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		/// <summary>
		/// Both move the transform at once, unlike Unity, where a Rigidbody's MovePosition and
		/// MoveRotation take effect in the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }

		Vector3 Change(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return f * (Time.fixedDeltaTime / mass);
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}
		/// <summary>
		/// Velocity changes at the call itself, unlike Unity, which applies added forces at the
		/// next physics step; with mass 2 and fixedDeltaTime 0.02, Force mode adds force times
		/// 0.01.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += Change(force, mode); }
		/// <summary>
		/// The world-space torque goes straight into angularVelocity, divided only by mass in Force
		/// and Impulse modes, unlike Unity, which also accounts for the body's inertia tensor.
		/// </summary>
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += Change(transform.TransformDirection(torque), mode); }
	}

	public class Collider : Component
	{
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public bool isTrigger;
	}
	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class MeshCollider : Collider { public Mesh sharedMesh { get; set; } }
	// No ground to touch: isGrounded is what the host sets, false by default.
	public class WheelCollider : Collider { public bool isGrounded { get; set; } }

	public struct ContactPoint
	{
		public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider) { this.point = point; this.normal = normal; this.thisCollider = thisCollider; this.otherCollider = otherCollider; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}

	// Built by whoever delivers a collision; gameObject, transform and other follow collider/rigidbody unless set.
	public class Collision
	{
		GameObject go;
		Transform tr;
		public Collider collider { get; set; }
		public Rigidbody rigidbody { get; set; }
		public Vector3 relativeVelocity { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		public GameObject gameObject { get { return go != null ? go : collider != null ? collider.gameObject : rigidbody != null ? rigidbody.gameObject : null; } set { go = value; } }
		public Transform transform { get { return tr != null ? tr : rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : gameObject != null ? gameObject.transform : null; } set { tr = value; } }
		public Component other { get { return rigidbody != null ? (Component)rigidbody : collider; } }
	}

	public struct SoftJointLimit { public float limit, bounciness, spring, damper; }

	public class Joint : Component { public Rigidbody connectedBody; }
	public class ConfigurableJoint : Joint
	{
		public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free, yMotion = ConfigurableJointMotion.Free, zMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free, angularYMotion = ConfigurableJointMotion.Free, angularZMotion = ConfigurableJointMotion.Free;
		public SoftJointLimit angularYLimit;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	// There is no physics world: a ray hits nothing.
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	public struct LayerMask
	{
		// Unity's built-in layers; a project's own (8 and up) are named by the host.
		public static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
		public int value;
		public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layerNames, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? layerNames[layer] : ""; }
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}
}
