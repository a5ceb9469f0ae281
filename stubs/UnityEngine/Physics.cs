// Stand-in for Unity's physics: plain holders. A Rigidbody keeps its velocity, a WheelCollider its
// torques and steer angle; there is no physics world, so queries find nothing. Trigger and collision
// callbacks are called by the host as the physics engine would.
namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += mode == ForceMode.VelocityChange ? force : force / mass * (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime); }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force) { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		private PhysicMaterial ownMaterial;
		/// <summary>Reading it gives this collider its own instance (a copy of the shared one, or a new one), as Unity does.</summary>
		public PhysicMaterial material
		{
			get
			{
				if (ownMaterial == null)
				{
					ownMaterial = new PhysicMaterial();
					if (sharedMaterial != null)
					{
						ownMaterial.dynamicFriction = sharedMaterial.dynamicFriction; ownMaterial.staticFriction = sharedMaterial.staticFriction;
						ownMaterial.dynamicFriction2 = sharedMaterial.dynamicFriction2; ownMaterial.staticFriction2 = sharedMaterial.staticFriction2;
						ownMaterial.bounciness = sharedMaterial.bounciness; ownMaterial.frictionCombine = sharedMaterial.frictionCombine;
					}
				}
				return ownMaterial;
			}
			set { ownMaterial = value; }
		}
		public PhysicMaterial sharedMaterial;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider { public Vector3 center; public Vector3 size = Vector3.one; }
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f; public float height = 2f; }
	public class MeshCollider : Collider { public Mesh sharedMesh; public bool convex; }
	public enum PhysicMaterialCombine { Average, Multiply, Minimum, Maximum }
	public class PhysicMaterial : Object
	{
		public float dynamicFriction, staticFriction, dynamicFriction2, staticFriction2, bounciness;
		public PhysicMaterialCombine frictionCombine;
	}

	public struct JointSpring { public float spring, damper, targetPosition; }

	public struct WheelFrictionCurve
	{
		public float extremumSlip, asymptoteSlip, asymptoteValue, stiffness;
	}

	public struct WheelHit
	{
		public Vector3 point, normal;
		public float force, sidewaysSlip;
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public float mass = 1f;
		public float rpm;
		public Vector3 center;
		public WheelFrictionCurve forwardFriction;
		public WheelFrictionCurve sidewaysFriction;
		public JointSpring suspensionSpring;
		public bool isGrounded;
		public bool GetGroundHit(out WheelHit hit) { hit = new WheelHit(); return isGrounded; }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string layerName) { return layerName == "Default" ? 0 : layerName == "UI" ? 5 : -1; }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = -1) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = -1) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = -1) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = -1) { return false; }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = -1) { return false; }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask = -1) { hit = new RaycastHit(); return false; }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = -1) { hit = new RaycastHit(); return false; }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = -1) { hit = new RaycastHit(); return false; }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1) { return new Collider[0]; }
	}
}
