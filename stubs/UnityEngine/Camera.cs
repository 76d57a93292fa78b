// Stand-in for the Unity engine: Camera (perspective and orthographic projection for
// ScreenPointToRay and WorldToScreenPoint; nothing is rendered). Aspect is Screen.width/height.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		internal float mFieldOfView = 60f;
		internal bool mOrthographic;
		internal float mOrthographicSize = 5f;
		internal float mNearClipPlane = 0.3f;
		internal float mFarClipPlane = 1000f;
		internal int mCullingMask = -1;

		/// <summary>Vertical field of view in degrees.</summary>
		public float fieldOfView { get { return mFieldOfView; } set { mFieldOfView = value; } }

		public bool orthographic { get { return mOrthographic; } set { mOrthographic = value; } }

		/// <summary>Half the vertical view size in world units.</summary>
		public float orthographicSize { get { return mOrthographicSize; } set { mOrthographicSize = value; } }

		public float nearClipPlane { get { return mNearClipPlane; } set { mNearClipPlane = value; } }

		public float farClipPlane { get { return mFarClipPlane; } set { mFarClipPlane = value; } }

		public int cullingMask { get { return mCullingMask; } set { mCullingMask = value; } }

		/// <summary>The first enabled camera tagged "MainCamera" on an active scene object.</summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.Components())
				{
					Camera cam = c as Camera;
					if ((object)cam == null || !cam.mEnabled) continue;
					GameObject go = cam.mGameObject;
					if (go.mTag == "MainCamera" && go.InScene && go.activeInHierarchy) return cam;
				}
				return null;
			}
		}

		static float Aspect { get { return (float)Screen.width / Screen.height; } }

		float TanHalfFov { get { return (float)Math.Tan(mFieldOfView * Math.PI / 360.0); } }

		/// <summary>The ray from the camera through a screen point (pixels, origin bottom left), starting on the near plane.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f;
			float ny = position.y / Screen.height * 2f - 1f;
			Transform t = transform;
			Quaternion rot = t.rotation;
			Vector3 camPos = t.position;
			if (mOrthographic)
			{
				Vector3 local = new Vector3(nx * mOrthographicSize * Aspect, ny * mOrthographicSize, mNearClipPlane);
				return new Ray(camPos + Quaternion.Rotate(rot, local), Quaternion.Rotate(rot, Vector3.forwardAxis));
			}
			float tan = TanHalfFov;
			Vector3 dir = new Vector3(nx * tan * Aspect, ny * tan, 1f);
			return new Ray(camPos + Quaternion.Rotate(rot, dir * mNearClipPlane), Quaternion.Rotate(rot, dir));
		}

		/// <summary>Screen pixels of a world point; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Rotate(Quaternion.Inverse(t.rotation), position - t.position);
			float nx, ny;
			if (mOrthographic)
			{
				nx = local.x / (mOrthographicSize * Aspect);
				ny = local.y / mOrthographicSize;
			}
			else
			{
				float tan = TanHalfFov;
				float z = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
				nx = local.x / (z * tan * Aspect);
				ny = local.y / (z * tan);
			}
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
		}
	}
}
