// Stand-in for the Unity engine: Object.Instantiate's copy, following Unity's serialization rules
// (internal helper; no public members).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>Copies a GameObject tree into the scene like Unity's Instantiate: scripts get only their
	/// serialized fields (public or [SerializeField], not static, readonly, const or [NonSerialized], of a
	/// type Unity serializes); references into the copied tree point at the copies, others stay; arrays,
	/// lists, [Serializable] plain classes and AnimationCurves are copied by value. Awake/OnEnable go to
	/// the copy's active scripts, in tree order, once the whole copy is made.</summary>
	internal static class Cloner
	{
		static readonly Assembly sEngineAssembly = typeof(Object).Assembly;
		const BindingFlags InstanceFields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static Object Instantiate(Object original, bool setPose, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null || original.mDestroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");

			GameObject sourceGo = original as GameObject;
			if ((object)sourceGo == null && original is Component comp) sourceGo = comp.mGameObject;
			if ((object)sourceGo == null)
			{
				// Objects that are neither GameObjects nor Components get a shallow
				// member-by-member copy in this stub, so arrays, lists and other reference fields
				// are shared with the original, unlike Unity, which copies such an object's
				// serialized data into the new instance.
				MethodInfo mw = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
				Object copy = (Object)mw.Invoke(original, null);
				copy.mName = original.mName + "(Clone)";
				return copy;
			}

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone;
			int start = Engine.BeginDefer();
			try
			{
				clone = CreateTree(sourceGo, null, map, pairs);
				foreach (KeyValuePair<Component, Component> p in pairs) CopyComponent(p.Key, p.Value, map);

				Transform src = sourceGo.mTransform, dst = clone.mTransform;
				dst.mLocalPosition = setPose ? position : src.position;
				dst.mLocalRotation = setPose ? (rotation.IsZero ? Quaternion.identity : rotation) : src.rotation;
				dst.mLocalScale = src.lossyScale;
				clone.mName = sourceGo.mName + "(Clone)";
			}
			catch
			{
				Engine.AbortDefer(start);
				throw;
			}
			Engine.EndDefer(start);
			if (original is GameObject) return clone;
			object mapped;
			return map.TryGetValue(original, out mapped) ? (Object)mapped : null;
		}

		static GameObject CreateTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.mName);
			go.mActiveSelf = src.mActiveSelf;
			go.mLayer = src.mLayer;
			go.mTag = src.mTag;
			if ((object)parent != null) go.mTransform.SetParentRaw(parent);
			map[src] = go;
			map[src.mTransform] = go.mTransform;
			Transform st = src.mTransform, dt = go.mTransform;
			dt.mLocalPosition = st.mLocalPosition;
			dt.mLocalRotation = st.mLocalRotation;
			dt.mLocalScale = st.mLocalScale;
			foreach (Component c in src.mComponents)
			{
				if (c is Transform || c.mDestroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.AttachComponent(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
				Engine.ComponentAdded(copy);
			}
			foreach (Transform child in st.mChildren)
			{
				if (child.mGameObject.mDestroyed) continue;
				CreateTree(child.mGameObject, dt, map, pairs);
			}
			return go;
		}

		static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
		{
			Type t = src.GetType();
			// The game's own classes: serialized fields only.
			for (; t != null && t.Assembly != sEngineAssembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(InstanceFields))
				{
					if (!IsSerializedField(f)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
				}
			}
			// The engine's own components: their whole state, with references remapped.
			for (; t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(InstanceFields))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					if (t == typeof(MonoBehaviour)) continue; // lifecycle state stays the clone's own
					f.SetValue(dst, CopyEngineValue(f.GetValue(src), map));
				}
			}
			if (dst is Renderer r) r.AfterClone();
		}

		static bool IsSerializedField(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral) return false;
			if (f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !HasSerializeField(f)) return false;
			return IsSerializableType(f.FieldType, 0);
		}

		static bool HasSerializeField(FieldInfo f)
		{
			foreach (object a in f.GetCustomAttributes(false))
				if (a.GetType().Name == "SerializeField") return true;
			return false;
		}

		static bool IsSerializableType(Type t, int depth)
		{
			if (depth > 2) return false;
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t == typeof(AnimationCurve)) return true;
			if (t.Assembly == sEngineAssembly && t.IsValueType) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !IsCollection(t.GetElementType()) && IsSerializableType(t.GetElementType(), depth + 1);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type e = t.GetGenericArguments()[0];
				return !IsCollection(e) && IsSerializableType(e, depth + 1);
			}
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
			if (t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System"))) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool IsCollection(Type t)
		{
			return t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null) return null;
			if (value is Object o) return Remap(o, map);
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string) return value;
			if (value is AnimationCurve curve) return curve.Copy();
			if (t.Assembly == sEngineAssembly && t.IsValueType) return value;
			if (t.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map, depth), i);
				return dst;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)value;
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object e in src) dst.Add(CopyValue(e, map, depth));
				return dst;
			}
			if (depth > 10 || !IsSerializableType(t, 0)) return null;
			// A [Serializable] plain class or struct: a new instance with its serialized fields copied.
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
			for (Type c = t; c != null && c != typeof(object) && c != typeof(ValueType); c = c.BaseType)
			{
				foreach (FieldInfo f in c.GetFields(InstanceFields))
				{
					if (!IsSerializedField(f)) continue;
					f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
				}
			}
			return copy;
		}

		static object CopyEngineValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (value is Object o) return Remap(o, map);
			if (value is AnimationCurve curve) return curve.Copy();
			if (value is Array arr)
			{
				Array dst = (Array)arr.Clone();
				for (int i = 0; i < dst.Length; i++)
					if (dst.GetValue(i) is Object e) dst.SetValue(Remap(e, map), i);
				return dst;
			}
			return value;
		}

		static object Remap(Object o, Dictionary<object, object> map)
		{
			object mapped;
			return map.TryGetValue(o, out mapped) ? mapped : o;
		}
	}
}
