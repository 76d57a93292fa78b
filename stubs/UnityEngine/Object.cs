// Stand-in for the Unity engine: UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour
// and the script attributes. Plain objects; the lifecycle messages are driven by Engine (Engine.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Unity's base object: a name, and "destroyed" that makes it compare equal to null.</summary>
	public class Object
	{
		internal string mName = string.Empty;
		internal bool mDestroyed;

		internal virtual string GetName() { return mName; }
		internal virtual void SetName(string value) { mName = value; }

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		/// <summary>Destroys a GameObject (with its children) or a component at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if ((object)obj == null) return;
			Engine.RequestDestroy(obj);
		}

		/// <summary>Keeps the object's root through SceneManager.LoadScene.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			if ((object)target == null) return;
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component c) go = c.mGameObject;
			if ((object)go != null) go.mKeepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Instantiate(original, false, default(Vector3), default(Quaternion));
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Instantiate(original, true, position, rotation);
		}

		internal bool IsAlive { get { return !mDestroyed; } }

		static bool CompareObjects(Object a, Object b)
		{
			bool aNull = (object)a == null;
			bool bNull = (object)b == null;
			if (aNull && bNull) return true;
			if (bNull) return a.mDestroyed;
			if (aNull) return b.mDestroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object x, Object y) { return CompareObjects(x, y); }
		public static bool operator !=(Object x, Object y) { return !CompareObjects(x, y); }

		public override bool Equals(object other)
		{
			if (other == null) return mDestroyed;
			Object o = other as Object;
			if ((object)o == null) return false;
			return CompareObjects(this, o);
		}

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return GetName() + " (" + GetType().Name + ")"; }
	}

	/// <summary>An object in a scene (or a prefab): a Transform and components.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal Transform mTransform;
		internal bool mActiveSelf = true;
		internal bool mPrefabRoot;
		internal bool mKeepOnLoad;
		internal int mLayer;
		internal string mTag = "Untagged";
		internal long mSerial;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			mName = name ?? string.Empty;
			Engine.RegisterObject(this);
			mTransform = new Transform();
			AttachComponent(mTransform);
		}

		public Transform transform { get { return mTransform; } }

		public int layer { get { return mLayer; } set { mLayer = value; } }

		public string tag { get { return mTag; } set { mTag = value ?? "Untagged"; } }

		public bool activeInHierarchy
		{
			get
			{
				if (mDestroyed || !mActiveSelf) return false;
				Transform p = mTransform.mParent;
				return (object)p == null || p.mGameObject.activeInHierarchy;
			}
		}

		/// <summary>True while the object belongs to the scene (its root is not a prefab).</summary>
		internal bool InScene
		{
			get
			{
				if (mDestroyed) return false;
				return !mTransform.Root.mGameObject.mPrefabRoot;
			}
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			mActiveSelf = value;
			Engine.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponentOfType(typeof(T));
		}

		internal Component AddComponentOfType(Type type)
		{
			if (type == typeof(Transform)) return mTransform;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (req.mType != null && GetComponentOfType(req.mType) == null)
					AddComponentOfType(req.mType);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			AttachComponent(c);
			Engine.ComponentAdded(c);
			return c;
		}

		internal void AttachComponent(Component c)
		{
			c.mGameObject = this;
			mComponents.Add(c);
			Engine.RegisterComponent(c);
		}

		internal Component GetComponentOfType(Type type)
		{
			foreach (Component c in mComponents)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in mComponents)
				if (c is T t) return t;
			return default(T);
		}

		internal void CollectInChildren<T>(List<T> result)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in mComponents)
				if (c is T t) result.Add(t);
			foreach (Transform child in mTransform.mChildren)
				child.mGameObject.CollectInChildren(result);
		}

		/// <summary>The first active scene object with that name, in creation order.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.AllObjects())
				if (go.mName == name && go.InScene && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>Calls the named method on every script of this (active) object.</summary>
		public void SendMessage(string methodName)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in mComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.mDestroyed) continue;
				if (Messages.Send(mb, methodName, null, false)) received = true;
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	/// <summary>Base of everything attached to a GameObject.</summary>
	public class Component : Object
	{
		internal GameObject mGameObject;
		internal long mSerial;

		internal override string GetName() { return (object)mGameObject != null ? mGameObject.mName : mName; }
		internal override void SetName(string value) { if ((object)mGameObject != null) mGameObject.mName = value; else mName = value; }

		public GameObject gameObject { get { return mGameObject; } }

		public Transform transform { get { return (object)mGameObject != null ? mGameObject.mTransform : null; } }

		public string tag { get { return mGameObject.tag; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }

		/// <summary>Components of type T on active objects of this subtree, this object first (depth first).</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> result = new List<T>();
			mGameObject.CollectInChildren(result);
			return result.ToArray();
		}

		/// <summary>Whether the component is switched on by its own flag (Behaviour/Collider/Renderer).</summary>
		internal virtual bool SelfEnabled { get { return true; } }
	}

	/// <summary>A component that can be enabled or disabled.</summary>
	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				Engine.RefreshComponent(this);
			}
		}

		internal override bool SelfEnabled { get { return mEnabled; } }
	}

	/// <summary>Base of the game's scripts; the engine calls their messages by name.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;
		internal bool mEnabledState;

		/// <summary>Calls the named method after the delay (scaled time).</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type mType;
		public RequireComponent(Type requiredComponent) { mType = requiredComponent; }
	}
}
