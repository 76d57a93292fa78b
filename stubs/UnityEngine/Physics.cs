// Stand-in for the Unity engine: the physics components and queries (Collider, BoxCollider,
// SphereCollider, Collider2D, BoxCollider2D, Rigidbody, Collision, PhysicMaterial, Physics,
// Physics2D, RaycastHit, RaycastHit2D). Plain physics: no gravity, friction or spin; see PhysicsWorld.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Acceleration = 5
	}

	public class PhysicMaterial : Object
	{
	}

	public class Collider : Component
	{
		internal bool mEnabled = true;
		internal bool mIsTrigger;
		internal PhysicMaterial mMaterial;

		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }

		public bool isTrigger { get { return mIsTrigger; } set { mIsTrigger = value; } }

		public PhysicMaterial material { get { return mMaterial; } set { mMaterial = value; } }

		internal override bool SelfEnabled { get { return mEnabled; } }

		/// <summary>The Rigidbody this collider belongs to: on its object or the nearest parent.</summary>
		internal Rigidbody AttachedBody
		{
			get
			{
				for (Transform t = transform; (object)t != null; t = t.mParent)
				{
					Rigidbody rb = t.mGameObject.GetComponent<Rigidbody>();
					if ((object)rb != null && !rb.mDestroyed) return rb;
				}
				return null;
			}
		}

		internal virtual void GetWorldBounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }

		/// <summary>
		/// Only SphereCollider and BoxCollider override this, so any other collider is never hit by
		/// Physics.Raycast in this stub, whereas Unity tests every collider shape.
		/// </summary>
		internal virtual bool RaycastLocal(Ray ray, float maxDistance, out float distance, out Vector3 normal)
		{
			distance = 0f; normal = Vector3.zero; return false;
		}
	}

	public class SphereCollider : Collider
	{
		internal Vector3 mCenter;
		internal float mRadius = 0.5f;

		public Vector3 center { get { return mCenter; } set { mCenter = value; } }

		public float radius { get { return mRadius; } set { mRadius = value; } }

		internal Vector3 WorldCenter { get { return transform.TransformPoint(mCenter); } }

		internal float WorldRadius
		{
			get
			{
				Vector3 s = Vector3.Abs(transform.lossyScale);
				return Math.Abs(mRadius) * Math.Max(s.x, Math.Max(s.y, s.z));
			}
		}

		internal override void GetWorldBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = WorldCenter;
			float r = WorldRadius;
			Vector3 e = new Vector3(r, r, r);
			min = c - e; max = c + e;
		}

		internal override bool RaycastLocal(Ray ray, float maxDistance, out float distance, out Vector3 normal)
		{
			distance = 0f; normal = Vector3.zero;
			Vector3 c = WorldCenter;
			float r = WorldRadius;
			Vector3 oc = ray.origin - c;
			float cc = Vector3.Dot(oc, oc) - r * r;
			if (cc <= 0f) return false; // origin inside: Unity's raycast does not report it
			float b = Vector3.Dot(oc, ray.direction);
			float disc = b * b - cc;
			if (disc < 0f) return false;
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0f || t > maxDistance) return false;
			distance = t;
			normal = Vector3.Normalize(ray.GetPoint(t) - c);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		internal Vector3 mCenter;
		internal Vector3 mSize = new Vector3(1f, 1f, 1f);

		public Vector3 center { get { return mCenter; } set { mCenter = value; } }

		public Vector3 size { get { return mSize; } set { mSize = value; } }

		internal Vector3 WorldHalfExtents { get { return Vector3.Abs(Vector3.Scale(mSize, transform.lossyScale)) * 0.5f; } }

		internal override void GetWorldBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(mCenter);
			Vector3 h = WorldHalfExtents;
			Quaternion q = transform.rotation;
			Vector3 ax = Vector3.Abs(Quaternion.Rotate(q, Vector3.rightAxis) * h.x);
			Vector3 ay = Vector3.Abs(Quaternion.Rotate(q, Vector3.up) * h.y);
			Vector3 az = Vector3.Abs(Quaternion.Rotate(q, Vector3.forwardAxis) * h.z);
			Vector3 e = ax + ay + az;
			min = c - e; max = c + e;
		}

		internal override bool RaycastLocal(Ray ray, float maxDistance, out float distance, out Vector3 normal)
		{
			distance = 0f; normal = Vector3.zero;
			Quaternion q = transform.rotation;
			Quaternion inv = Quaternion.Inverse(q);
			Vector3 c = transform.TransformPoint(mCenter);
			Vector3 h = WorldHalfExtents;
			Vector3 o = Quaternion.Rotate(inv, ray.origin - c);
			Vector3 d = Quaternion.Rotate(inv, ray.direction);
			if (Math.Abs(o.x) < h.x && Math.Abs(o.y) < h.y && Math.Abs(o.z) < h.z) return false; // origin inside
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1; float sign = 0f;
			for (int i = 0; i < 3; i++)
			{
				float oi = o[i], di = d[i], hi = h[i];
				if (Math.Abs(di) < 1e-9f)
				{
					if (oi < -hi || oi > hi) return false;
					continue;
				}
				float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
				float s = -1f;
				if (t1 > t2) { float tt = t1; t1 = t2; t2 = tt; s = 1f; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (axis < 0 || tmin < 0f || tmin > maxDistance) return false;
			Vector3 n = Vector3.zero;
			n[axis] = sign;
			distance = tmin;
			normal = Quaternion.Rotate(q, n);
			return true;
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		internal Vector2 mSize = new Vector2(1f, 1f);
		internal Vector2 mOffset;

		public Vector2 size { get { return mSize; } set { mSize = value; } }

		public Vector2 offset { get { return mOffset; } set { mOffset = value; } }

		/// <summary>
		/// Rotation is ignored: the rectangle stays axis-aligned around the object's position,
		/// while Unity turns a BoxCollider2D with its transform's rotation about z.
		/// </summary>
		internal void GetRect(out float minX, out float minY, out float maxX, out float maxY)
		{
			Vector3 p = transform.position;
			Vector3 s = transform.lossyScale;
			float cx = p.x + mOffset.x * s.x, cy = p.y + mOffset.y * s.y;
			float hx = Math.Abs(mSize.x * s.x) * 0.5f, hy = Math.Abs(mSize.y * s.y) * 0.5f;
			minX = cx - hx; maxX = cx + hx; minY = cy - hy; maxY = cy + hy;
		}
	}

	public class Rigidbody : Component
	{
		internal Vector3 mVelocity;
		internal Vector3 mAngularVelocity;
		internal bool mIsKinematic;
		internal bool mUseGravity = true;
		internal float mMass = 1f;
		internal float mMaxAngularVelocity = 7f;

		public Vector3 velocity { get { return mVelocity; } set { mVelocity = value; } }

		public Vector3 angularVelocity { get { return mAngularVelocity; } set { mAngularVelocity = value; } }

		public bool isKinematic { get { return mIsKinematic; } set { mIsKinematic = value; } }

		public bool useGravity { get { return mUseGravity; } set { mUseGravity = value; } }

		/// <summary>
		/// Read-only in this stub, unlike Unity, where mass can be set; AddForce here does not read
		/// it either.
		/// </summary>
		public float mass { get { return mMass; } }

		public float maxAngularVelocity { get { return mMaxAngularVelocity; } set { mMaxAngularVelocity = value; } }

		/// <summary>ForceMode.Acceleration: adds force x fixed step to the velocity (mass ignored).</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mIsKinematic) return;
			// The mode argument is not read, so every call acts as Acceleration and changes
			// velocity at once; in Unity, ForceMode.Force and ForceMode.Impulse divide by mass.
			mVelocity = mVelocity + force * Time.fixedDeltaTime;
		}

		/// <summary>True while the body has no velocity.</summary>
		public bool IsSleeping()
		{
			return mVelocity.sqrMagnitude == 0f && mAngularVelocity.sqrMagnitude == 0f;
		}

		public void Sleep()
		{
			mVelocity = Vector3.zero;
			mAngularVelocity = Vector3.zero;
		}

		/// <summary>
		/// Empty in this stub: Unity wakes a sleeping body, but here a body's only sleep state is
		/// zero velocity, so a body stopped by Sleep stays still until its velocity is set or a
		/// force is added.
		/// </summary>
		public void WakeUp()
		{
		}
	}

	public class Collision
	{
		internal Collider mCollider;
		internal Vector3 mRelativeVelocity;

		public Collider collider { get { return mCollider; } }

		public Vector3 relativeVelocity { get { return mRelativeVelocity; } }
	}

	public struct RaycastHit
	{
		internal Vector3 mPoint;
		internal Vector3 mNormal;
		internal Collider mCollider;
		internal float mDistance;

		public Vector3 point { get { return mPoint; } }

		public Vector3 normal { get { return mNormal; } }

		public Collider collider { get { return mCollider; } }

		/// <summary>The transform of the Rigidbody the collider belongs to, else of the collider (as in Unity).</summary>
		public Transform transform
		{
			get
			{
				if ((object)mCollider == null) return null;
				Rigidbody body = mCollider.AttachedBody;
				return (object)body != null ? body.transform : mCollider.transform;
			}
		}
	}

	public struct RaycastHit2D
	{
		internal Collider2D mCollider;

		public Transform transform { get { return (object)mCollider != null ? mCollider.transform : null; } }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}

		/// <summary>Nearest enabled sphere or box collider of an active scene object on the mask's layers.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			float best = float.PositiveInfinity;
			foreach (Component c in Engine.Components())
			{
				Collider col = c as Collider;
				if ((object)col == null || !col.mEnabled) continue;
				GameObject go = col.mGameObject;
				if (!go.InScene || !go.activeInHierarchy) continue;
				if (((1 << go.mLayer) & layerMask) == 0) continue;
				float d; Vector3 n;
				if (col.RaycastLocal(ray, maxDistance, out d, out n) && d < best)
				{
					best = d;
					found = true;
					hitInfo.mCollider = col;
					hitInfo.mDistance = d;
					hitInfo.mPoint = ray.GetPoint(d);
					hitInfo.mNormal = n;
				}
			}
			return found;
		}
	}

	public static class Physics2D
	{
		/// <summary>The enabled BoxCollider2D (active scene object, on the mask's layers) whose rectangle holds the
		/// origin (the last created one where several do); else the nearest one along the ray within distance.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			BoxCollider2D containing = null;
			BoxCollider2D nearest = null;
			float best = float.PositiveInfinity;
			double len = Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			foreach (Component c in Engine.Components())
			{
				BoxCollider2D box = c as BoxCollider2D;
				if ((object)box == null || !box.mEnabled) continue;
				GameObject go = box.mGameObject;
				if (!go.InScene || !go.activeInHierarchy) continue;
				if (((1 << go.mLayer) & layerMask) == 0) continue;
				float minX, minY, maxX, maxY;
				box.GetRect(out minX, out minY, out maxX, out maxY);
				if (origin.x >= minX && origin.x <= maxX && origin.y >= minY && origin.y <= maxY)
				{
					containing = box;
					continue;
				}
				if (len < 1e-9) continue;
				double dx = direction.x / len, dy = direction.y / len;
				double t0 = 0, t1 = distance;
				if (!Slab(origin.x, dx, minX, maxX, ref t0, ref t1)) continue;
				if (!Slab(origin.y, dy, minY, maxY, ref t0, ref t1)) continue;
				if (t0 <= best)
				{
					best = (float)t0;
					nearest = box;
				}
			}
			hit.mCollider = (object)containing != null ? containing : nearest;
			return hit;
		}

		static bool Slab(double o, double d, double min, double max, ref double t0, ref double t1)
		{
			if (Math.Abs(d) < 1e-12) return o >= min && o <= max;
			double a = (min - o) / d, b = (max - o) / d;
			if (a > b) { double t = a; a = b; b = t; }
			if (a > t0) t0 = a;
			if (b < t1) t1 = b;
			return t0 <= t1;
		}
	}

	/// <summary>The plain physics step: bodies move by velocity, contacts send trigger and collision messages.</summary>
	internal static class PhysicsWorld
	{
		struct Pair : IEquatable<Pair>
		{
			public Collider A;
			public Collider B;
			public bool Equals(Pair o) { return ReferenceEquals(A, o.A) && ReferenceEquals(B, o.B); }
			public override bool Equals(object o) { return o is Pair p && Equals(p); }
			public override int GetHashCode()
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(A) * 31 + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(B);
			}
		}

		static HashSet<Pair> sContacts = new HashSet<Pair>();
		static Dictionary<Pair, bool> sContactIsTrigger = new Dictionary<Pair, bool>();

		internal static void Reset()
		{
			sContacts = new HashSet<Pair>();
			sContactIsTrigger = new Dictionary<Pair, bool>();
		}

		static bool Live(Component c) { return (object)c != null && !c.mDestroyed && c.mGameObject.InScene && c.mGameObject.activeInHierarchy; }

		/// <summary>
		/// Contacts only send messages: unlike Unity's solver, nothing pushes overlapping colliders
		/// apart or bounces them off static ones.
		/// </summary>
		internal static void Step(float dt)
		{
			List<Component> all = Engine.Components();
			// 1. Move the bodies.
			foreach (Component c in all)
			{
				Rigidbody rb = c as Rigidbody;
				if ((object)rb == null || rb.mIsKinematic || !Live(rb)) continue;
				if (rb.mVelocity.sqrMagnitude == 0f) continue;
				rb.transform.position = rb.transform.position + rb.mVelocity * dt;
			}

			// 2. Find what overlaps now.
			List<Collider> cols = new List<Collider>();
			List<Rigidbody> bodies = new List<Rigidbody>();
			List<Vector3> mins = new List<Vector3>(), maxs = new List<Vector3>();
			foreach (Component c in all)
			{
				Collider col = c as Collider;
				if ((object)col == null || !col.mEnabled || !Live(col)) continue;
				if (!(col is BoxCollider) && !(col is SphereCollider)) continue;
				Vector3 mn, mx;
				col.GetWorldBounds(out mn, out mx);
				cols.Add(col); bodies.Add(col.AttachedBody); mins.Add(mn); maxs.Add(mx);
			}
			HashSet<Pair> now = new HashSet<Pair>();
			List<Pair> entered = new List<Pair>();
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					Rigidbody bi = bodies[i], bj = bodies[j];
					if ((object)bi == null && (object)bj == null) continue;
					if (ReferenceEquals(bi, bj)) continue;
					bool trigger = cols[i].mIsTrigger || cols[j].mIsTrigger;
					if (!trigger)
					{
						bool dynI = (object)bi != null && !bi.mIsKinematic;
						bool dynJ = (object)bj != null && !bj.mIsKinematic;
						if (!dynI && !dynJ) continue;
					}
					if (!Overlap(cols[i], mins[i], maxs[i], cols[j], mins[j], maxs[j])) continue;
					Pair p = new Pair { A = cols[i], B = cols[j] };
					now.Add(p);
					if (!sContacts.Contains(p))
					{
						entered.Add(p);
						sContactIsTrigger[p] = trigger;
					}
				}
			}
			List<Pair> exited = new List<Pair>();
			foreach (Pair p in sContacts)
				if (!now.Contains(p)) exited.Add(p);
			sContacts = now;

			// 3. Messages (and the struck body taking on the striker's velocity).
			foreach (Pair p in entered)
			{
				if (!Live(p.A) || !Live(p.B)) continue;
				if (sContactIsTrigger[p])
				{
					SendTo(p.A, "OnTriggerEnter", p.B);
					SendTo(p.B, "OnTriggerEnter", p.A);
					continue;
				}
				Rigidbody ra = p.A.AttachedBody, rbb = p.B.AttachedBody;
				Vector3 va = (object)ra != null ? ra.mVelocity : Vector3.zero;
				Vector3 vb = (object)rbb != null ? rbb.mVelocity : Vector3.zero;
				Collision ca = new Collision { mCollider = p.B, mRelativeVelocity = vb - va };
				Collision cb = new Collision { mCollider = p.A, mRelativeVelocity = va - vb };
				if ((object)ra != null && (object)rbb != null)
				{
					bool aRest = !ra.mIsKinematic && ra.mVelocity.sqrMagnitude == 0f;
					bool bRest = !rbb.mIsKinematic && rbb.mVelocity.sqrMagnitude == 0f;
					if (aRest && !bRest) ra.mVelocity = rbb.mVelocity;
					else if (bRest && !aRest) rbb.mVelocity = ra.mVelocity;
				}
				SendTo(p.A, "OnCollisionEnter", ca);
				SendTo(p.B, "OnCollisionEnter", cb);
			}
			foreach (Pair p in exited)
			{
				bool trig;
				if (!sContactIsTrigger.TryGetValue(p, out trig)) continue;
				sContactIsTrigger.Remove(p);
				// Trigger contacts end silently, so OnTriggerExit is never sent, unlike Unity;
				// OnTriggerStay and OnCollisionStay are not sent by this step either.
				if (trig) continue;
				if (!Live(p.A) || !Live(p.B)) continue;
				Rigidbody ra = p.A.AttachedBody, rbb = p.B.AttachedBody;
				Vector3 va = (object)ra != null ? ra.mVelocity : Vector3.zero;
				Vector3 vb = (object)rbb != null ? rbb.mVelocity : Vector3.zero;
				SendTo(p.A, "OnCollisionExit", new Collision { mCollider = p.B, mRelativeVelocity = vb - va });
				SendTo(p.B, "OnCollisionExit", new Collision { mCollider = p.A, mRelativeVelocity = va - vb });
			}
		}

		/// <summary>Sends to the collider's object and, when the collider sits on a child of a body, to the body's object too.</summary>
		static void SendTo(Collider self, string message, object arg)
		{
			GameObject go = self.mGameObject;
			Engine.SendToObject(go, message, arg);
			Rigidbody body = self.AttachedBody;
			if ((object)body != null && !ReferenceEquals(body.mGameObject, go))
				Engine.SendToObject(body.mGameObject, message, arg);
		}

		static bool Overlap(Collider a, Vector3 amin, Vector3 amax, Collider b, Vector3 bmin, Vector3 bmax)
		{
			if (amax.x <= bmin.x || bmax.x <= amin.x || amax.y <= bmin.y || bmax.y <= amin.y || amax.z <= bmin.z || bmax.z <= amin.z)
				return false;
			SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
			if ((object)sa != null && (object)sb != null)
			{
				float r = sa.WorldRadius + sb.WorldRadius;
				return (sa.WorldCenter - sb.WorldCenter).sqrMagnitude < r * r;
			}
			if ((object)sa != null) return SphereBox(sa, bmin, bmax);
			if ((object)sb != null) return SphereBox(sb, amin, amax);
			return true; // box against box: the world AABBs overlap
		}

		/// <summary>
		/// A rotated box arrives here as its world AABB, so a sphere near the corner of a rotated
		/// box can count as touching it; Unity tests the oriented box.
		/// </summary>
		static bool SphereBox(SphereCollider s, Vector3 min, Vector3 max)
		{
			Vector3 c = s.WorldCenter;
			float r = s.WorldRadius;
			float dx = Math.Max(min.x - c.x, Math.Max(0f, c.x - max.x));
			float dy = Math.Max(min.y - c.y, Math.Max(0f, c.y - max.y));
			float dz = Math.Max(min.z - c.z, Math.Max(0f, c.z - max.z));
			return dx * dx + dy * dy + dz * dz < r * r;
		}
	}
}
