// Stand-in for the Unity engine: data services (PlayerPrefs in memory, Resources reading files
// beside the program, TextAsset, Random from a seeded generator, AnimationCurve).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>Player preferences kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();

		public static bool HasKey(string key) { return sValues.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return sValues.TryGetValue(key, out v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return sValues.TryGetValue(key, out v) && v is float f ? f : defaultValue;
		}

		public static void SetInt(string key, int value) { sValues[key] = value; }

		public static void SetFloat(string key, float value) { sValues[key] = value; }

		public static void DeleteAll() { sValues.Clear(); }

		public static void Save() { }
	}

	public class TextAsset : Object
	{
		internal string mText = string.Empty;

		internal TextAsset(string name, string text) { mName = name; mText = text ?? string.Empty; }

		public string text { get { return mText; } }

		public override string ToString() { return mText; }
	}

	/// <summary>Loads from the Resources folder beside the program: .xml/.txt as TextAsset, .png as Texture.</summary>
	public static class Resources
	{
		static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path)) return null;
			Type want = systemTypeInstance ?? typeof(Object);
			string basePath = Path.Combine(Folder, path.Replace('/', Path.DirectorySeparatorChar));
			string name = Path.GetFileName(path);
			if (want.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string ext in new[] { ".xml", ".txt" })
				{
					string file = basePath + ext;
					if (File.Exists(file)) return new TextAsset(name, File.ReadAllText(file));
				}
			}
			if (want.IsAssignableFrom(typeof(Texture)))
			{
				string png = basePath + ".png";
				if (File.Exists(png)) return new Texture(name);
			}
			return null;
		}
	}

	/// <summary>Unity's Random from a seeded generator (seed 0 after Engine.Reset).</summary>
	public static class Random
	{
		static System.Random sRandom = new System.Random(0);

		public static void InitState(int seed) { sRandom = new System.Random(seed); }

		/// <summary>An int in [min, max) (min when max &lt;= min).</summary>
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return sRandom.Next(min, max);
		}

		/// <summary>A float in [min, max].</summary>
		public static float Range(float min, float max)
		{
			return min + (float)sRandom.NextDouble() * (max - min);
		}
	}

	/// <summary>A curve of keys; Evaluate interpolates linearly between keys (not Unity's Hermite tangents),
	/// which is exact for curves made by Linear.</summary>
	[Serializable]
	public class AnimationCurve
	{
		internal struct Key
		{
			public float Time;
			public float Value;
		}

		internal List<Key> mKeys = new List<Key>();

		internal AnimationCurve() { }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			AnimationCurve c = new AnimationCurve();
			c.mKeys.Add(new Key { Time = timeStart, Value = valueStart });
			c.mKeys.Add(new Key { Time = timeEnd, Value = valueEnd });
			c.mKeys.Sort((a, b) => a.Time.CompareTo(b.Time));
			return c;
		}

		/// <summary>The value at a time, clamped to the first and last keys.</summary>
		public float Evaluate(float time)
		{
			if (mKeys.Count == 0) return 0f;
			if (time <= mKeys[0].Time) return mKeys[0].Value;
			Key last = mKeys[mKeys.Count - 1];
			if (time >= last.Time) return last.Value;
			for (int i = 1; i < mKeys.Count; i++)
			{
				Key b = mKeys[i];
				if (time <= b.Time)
				{
					Key a = mKeys[i - 1];
					float span = b.Time - a.Time;
					if (span <= 0f) return b.Value;
					return a.Value + (b.Value - a.Value) * ((time - a.Time) / span);
				}
			}
			return last.Value;
		}

		internal AnimationCurve Copy()
		{
			AnimationCurve c = new AnimationCurve();
			c.mKeys = new List<Key>(mKeys);
			return c;
		}
	}
}
