// Stand-in for the Unity engine: rendering holders (Renderer, MeshRenderer, SpriteRenderer, Material,
// TextMesh, Sprite, Texture, Mesh, MeshFilter, CombineInstance, GL, ParticleSystem). They hold their
// values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture(string name) { mName = name ?? string.Empty; }
	}

	public class Sprite : Object
	{
		public Sprite(string name) { mName = name ?? string.Empty; }
	}

	public class Material : Object
	{
		internal Color mColor = Color.white;
		internal Texture mMainTexture;

		internal Material(string name) { mName = name ?? string.Empty; }

		internal Material(Material source)
		{
			mName = source.mName;
			mColor = source.mColor;
			mMainTexture = source.mMainTexture;
		}

		public Color color { get { return mColor; } set { mColor = value; } }

		public Texture mainTexture { get { return mMainTexture; } set { mMainTexture = value; } }
	}

	public class Renderer : Component
	{
		internal bool mEnabled = true;
		internal Material[] mSharedMaterials = new Material[0];
		internal Material mInstance;

		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }

		internal override bool SelfEnabled { get { return mEnabled; } }

		/// <summary>This renderer's own material: created on first use (a copy of the shared one, if any).</summary>
		public Material material
		{
			get
			{
				if ((object)mInstance == null)
				{
					Material shared = mSharedMaterials.Length > 0 ? mSharedMaterials[0] : null;
					mInstance = (object)shared != null ? new Material(shared) { mName = shared.mName + " (Instance)" } : new Material("Default-Material (Instance)");
					if (mSharedMaterials.Length > 0) mSharedMaterials[0] = mInstance;
					else mSharedMaterials = new Material[] { mInstance };
				}
				return mInstance;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])mSharedMaterials.Clone(); }
			set
			{
				mSharedMaterials = value != null ? (Material[])value.Clone() : new Material[0];
				mInstance = null;
			}
		}

		/// <summary>After Instantiate: the clone renders with the original's current materials and makes its own instance on first use.</summary>
		internal void AfterClone()
		{
			mSharedMaterials = (Material[])mSharedMaterials.Clone();
			mInstance = null;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		internal Color mColor = Color.white;
		internal Sprite mSprite;

		public Color color { get { return mColor; } set { mColor = value; } }

		public Sprite sprite { get { return mSprite; } set { mSprite = value; } }
	}

	public class TextMesh : Component
	{
		internal string mText = string.Empty;

		public string text { get { return mText; } set { mText = value; } }
	}

	public class Mesh : Object
	{
		internal int mSubMeshCount = 1;
		internal List<CombineInstance> mCombined = new List<CombineInstance>();

		public Mesh() { mName = string.Empty; }

		public int subMeshCount { get { return mSubMeshCount; } }

		/// <summary>Keeps the combined instances; with mergeSubMeshes false each instance becomes a sub-mesh.</summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
		{
			mCombined = new List<CombineInstance>(combine ?? new CombineInstance[0]);
			mSubMeshCount = mergeSubMeshes ? 1 : System.Math.Max(1, mCombined.Count);
		}
	}

	public struct CombineInstance
	{
		Mesh mMesh;
		int mSubMeshIndex;
		Matrix4x4 mTransform;

		public Mesh mesh { get { return mMesh; } set { mMesh = value; } }

		public int subMeshIndex { get { return mSubMeshIndex; } set { mSubMeshIndex = value; } }

		public Matrix4x4 transform { get { return mTransform; } set { mTransform = value; } }
	}

	public class MeshFilter : Component
	{
		internal Mesh mMesh;

		/// <summary>
		/// Gives the same object as sharedMesh, unlike Unity, where reading mesh first makes and
		/// assigns a copy of the shared mesh.
		/// </summary>
		public Mesh mesh { get { return mMesh; } set { mMesh = value; } }

		public Mesh sharedMesh { get { return mMesh; } }
	}

	public static class GL
	{
		internal static bool sRevertBackfacing;

		public static void SetRevertBackfacing(bool revertBackFaces) { sRevertBackfacing = revertBackFaces; }
	}

	public class ParticleSystem : Component
	{
	}
}
