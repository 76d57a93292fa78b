// Stand-in for the Unity engine: Transform (the parent/child hierarchy and the local and world pose)
// and the Space enum. World values follow Unity's TRS composition, world = parent.localToWorld * local.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		Self = 1
	}

	public class Transform : Component
	{
		internal Vector3 mLocalPosition;
		internal Quaternion mLocalRotation = Quaternion.identity;
		internal Vector3 mLocalScale = new Vector3(1f, 1f, 1f);
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		internal Transform Root
		{
			get
			{
				Transform t = this;
				while ((object)t.mParent != null) t = t.mParent;
				return t;
			}
		}

		internal Quaternion LocalRot { get { return mLocalRotation.IsZero ? Quaternion.identity : mLocalRotation; } }

		public Transform parent
		{
			get { return mParent; }
			set { SetParentKeepWorld(value); }
		}

		internal void SetParentKeepWorld(Transform newParent)
		{
			if (ReferenceEquals(newParent, mParent)) return;
			for (Transform t = newParent; (object)t != null; t = t.mParent)
				if (ReferenceEquals(t, this)) return; // would make a cycle
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			SetParentRaw(newParent);
			position = pos;
			rotation = rot;
			mLocalScale = (object)mParent == null ? scale : Vector3.Divide(scale, mParent.lossyScale);
			Engine.RefreshTree(mGameObject);
		}

		internal void SetParentRaw(Transform newParent)
		{
			if ((object)mParent != null) mParent.mChildren.Remove(this);
			mParent = newParent;
			if ((object)newParent != null) newParent.mChildren.Add(this);
		}

		public int childCount { get { return mChildren.Count; } }

		public Transform GetChild(int index) { return mChildren[index]; }

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }

		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }

		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }

		public Vector3 localEulerAngles
		{
			get { return Quaternion.ToEuler(LocalRot); }
			set { mLocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 eulerAngles
		{
			get { return Quaternion.ToEuler(rotation); }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return (object)mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = (object)mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)mParent == null ? LocalRot : Quaternion.Normalized(Quaternion.Mul(mParent.rotation, LocalRot)); }
			set
			{
				Quaternion v = value.IsZero ? Quaternion.identity : value;
				mLocalRotation = (object)mParent == null ? v : Quaternion.Normalized(Quaternion.Mul(Quaternion.Inverse(mParent.rotation), v));
			}
		}

		/// <summary>World scale: the parents' scales multiplied componentwise (exact for unrotated parents, as in Unity).</summary>
		public Vector3 lossyScale
		{
			get { return (object)mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
		}

		public Vector3 forward { get { return Quaternion.Rotate(rotation, Vector3.forwardAxis); } }

		public Vector3 right { get { return Quaternion.Rotate(rotation, Vector3.rightAxis); } }

		internal Vector3 up { get { return Quaternion.Rotate(rotation, Vector3.up); } }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(mLocalPosition, LocalRot, mLocalScale);
				return (object)mParent == null ? local : Matrix4x4.Mul(mParent.localToWorldMatrix, local);
			}
		}

		/// <summary>Rotates by Euler angles in the object's own space.</summary>
		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers, Space.Self);
		}

		/// <summary>
		/// relativeTo is not read, so every call rotates in local space; in Unity, Space.World
		/// rotates about the world axes.
		/// </summary>
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			mLocalRotation = Quaternion.Normalized(Quaternion.Mul(LocalRot, Quaternion.Euler(eulers)));
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = mLocalPosition + Quaternion.Rotate(LocalRot, Vector3.Scale(mLocalScale, p));
			return (object)mParent == null ? q : mParent.TransformPoint(q);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = (object)mParent == null ? p : mParent.InverseTransformPoint(p);
			return Vector3.Divide(Quaternion.Rotate(Quaternion.Inverse(LocalRot), q - mLocalPosition), mLocalScale);
		}

		internal Vector3 TransformDirection(Vector3 d) { return Quaternion.Rotate(rotation, d); }

		internal Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Rotate(Quaternion.Inverse(rotation), d); }
	}
}
