// Stand-in for Unity's physics: plain holders. A Rigidbody keeps its velocity, a WheelCollider its
// torques and steer angle; there is no simulation, and trigger and collision callbacks are called by
// the host as the physics engine would. Queries are answered from the scene: rays, lines, sphere
// sweeps and overlaps test the enabled colliders of active objects by their shape and transform.
using System;
using System.Collections.Generic;
using System.Linq;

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

		/// <summary>The shape in the world as it stands: the distance from a point to its surface, negative inside. Null for a collider with no shape here.</summary>
		internal virtual Func<Vector3, float> Shape() { return null; }

		/// <summary>The largest scale: round shapes stay round under any scale, as in the engine.</summary>
		internal float MaxScale { get { Vector3 s = transform.lossyScale; return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center; public Vector3 size = Vector3.one;
		internal override Func<Vector3, float> Shape()
		{
			Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
			Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
			Quaternion inverse = Quaternion.Inverse(transform.rotation);
			return p =>
			{
				Vector3 q = inverse * (p - c);
				Vector3 d = new Vector3(Math.Abs(q.x) - half.x, Math.Abs(q.y) - half.y, Math.Abs(q.z) - half.z);
				return new Vector3(Math.Max(d.x, 0f), Math.Max(d.y, 0f), Math.Max(d.z, 0f)).magnitude + Math.Min(Math.Max(d.x, Math.Max(d.y, d.z)), 0f);
			};
		}
	}
	public class SphereCollider : Collider
	{
		public Vector3 center; public float radius = 0.5f;
		internal override Func<Vector3, float> Shape()
		{
			Vector3 c = transform.TransformPoint(center);
			float r = radius * MaxScale;
			return p => (p - c).magnitude - r;
		}
	}
	/// <summary>Upright along the object's y axis, as the engine's default direction.</summary>
	public class CapsuleCollider : Collider
	{
		public Vector3 center; public float radius = 0.5f; public float height = 2f;
		internal override Func<Vector3, float> Shape()
		{
			Vector3 c = transform.TransformPoint(center), axis = transform.up, s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
			float half = Math.Max(height * Math.Abs(s.y) * 0.5f - r, 0f);
			return p => (p - c - axis * Mathf.Clamp(Vector3.Dot(p - c, axis), -half, half)).magnitude - r;
		}
	}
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
		/// <summary>The wheel: a disc of its radius across the axle (the object's x axis).</summary>
		internal override Func<Vector3, float> Shape()
		{
			Vector3 c = transform.TransformPoint(center), axle = transform.right;
			float r = radius * MaxScale;
			return p =>
			{
				float across = Vector3.Dot(p - c, axle), rim = Math.Max((p - c - axle * across).magnitude - r, 0f);
				return (float)Math.Sqrt(rim * rim + across * across);
			};
		}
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
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = -1) { return Cast(origin, direction, 0f, out RaycastHit hit, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = -1) { return Cast(origin, direction, 0f, out hit, distance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = -1) { return Cast(ray.origin, ray.direction, 0f, out hit, distance, layerMask); }
		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = -1) { return Cast(ray.origin, ray.direction, 0f, out RaycastHit hit, distance, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = -1) { return Cast(start, end - start, 0f, out RaycastHit hit, (end - start).magnitude, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask = -1) { return Cast(start, end - start, 0f, out hit, (end - start).magnitude, layerMask); }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = -1) { return Cast(origin, direction, radius, out hit, distance, layerMask); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = -1) { return Cast(ray.origin, ray.direction, radius, out hit, distance, layerMask); }

		/// <summary>Every collider that the sphere touches.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			return Shapes(layerMask).Where(s => s.Value(position) <= radius).Select(s => s.Key).ToArray();
		}

		/// <summary>The enabled colliders of active objects on the mask's layers, with their shapes.</summary>
		private static List<KeyValuePair<Collider, Func<Vector3, float>>> Shapes(int layerMask)
		{
			return EngineHost.objects.Where(g => !g.destroyed && g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed)
				.Select(c => new KeyValuePair<Collider, Func<Vector3, float>>(c, c.Shape())).Where(s => s.Value != null).ToList();
		}

		/// <summary>
		/// Sweeps a sphere of the radius (0: a ray) along the direction and gives the nearest collider it
		/// reaches within the distance. Each step goes as far as the shape's distance allows, so the
		/// sweep stops at its surface. A collider that already holds the start is not hit.
		/// </summary>
		private static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = distance };
			direction = direction.normalized;
			foreach (var shape in Shapes(layerMask))
			{
				if (shape.Value(origin) <= radius) continue;
				float t = 0f;
				for (int i = 0; i < 1000 && t <= hit.distance; i++)
				{
					Vector3 p = origin + direction * t;
					float d = shape.Value(p) - radius;
					if (d < 0.0001f)
					{
						const float e = 0.001f;
						Vector3 normal = new Vector3(shape.Value(p + Vector3.right * e) - shape.Value(p - Vector3.right * e),
							shape.Value(p + Vector3.up * e) - shape.Value(p - Vector3.up * e),
							shape.Value(p + Vector3.forward * e) - shape.Value(p - Vector3.forward * e)).normalized;
						hit = new RaycastHit { point = p - normal * radius, normal = normal, distance = t, collider = shape.Key };
						break;
					}
					t += d;
				}
			}
			if (hit.collider != null) return true;
			hit = new RaycastHit();
			return false;
		}
	}
}
