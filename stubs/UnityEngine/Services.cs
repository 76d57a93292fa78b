// Stand-in for the Unity engine: platform services (Debug, Application, RuntimePlatform, Social and
// UnityEngine.SocialPlatforms.ILocalUser, UnityEngine.SceneManagement.SceneManager). They print or
// record what was asked, for the host and tests to read.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message != null ? message.ToString() : "Null"); }

		public static void LogWarning(object message) { Console.WriteLine("Warning: " + (message != null ? message.ToString() : "Null")); }

		/// <summary>Pauses the editor in Unity; here it only writes a line.</summary>
		public static void Break() { Console.WriteLine("Debug.Break"); }
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2
	}

	public static class Application
	{
		/// <summary>Host-facing recorder: every URL passed to OpenURL.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();

		/// <summary>Host-facing recorder: whether Quit was called.</summary>
		public static bool QuitCalled;

		internal static int sTargetFrameRate = -1;

		/// <summary>The program's folder.</summary>
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		/// <summary>The device is an Android phone (Unity's value 11, which src does not name).</summary>
		public static RuntimePlatform platform { get { return (RuntimePlatform)11; } }

		public static int targetFrameRate { get { return sTargetFrameRate; } set { sTargetFrameRate = value; } }

		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Console.WriteLine("Application.OpenURL " + url);
		}

		public static void Quit()
		{
			QuitCalled = true;
			Console.WriteLine("Application.Quit");
		}

		internal static void ResetRecorders()
		{
			OpenedURLs.Clear();
			QuitCalled = false;
			sTargetFrameRate = -1;
		}
	}

	/// <summary>The platform's social service: the local user signs in at once; reports are recorded and succeed.</summary>
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			internal bool mAuthenticated;

			public bool authenticated { get { return mAuthenticated; } }

			public void Authenticate(Action<bool> callback)
			{
				mAuthenticated = true;
				Console.WriteLine("Social: local user signed in");
				if (callback != null) callback(true);
			}
		}

		static readonly LocalUser sLocalUser = new LocalUser();

		/// <summary>Host-facing recorders.</summary>
		public static readonly List<(string id, long score)> ReportedScores = new List<(string id, long score)>();
		public static readonly List<(string id, double progress)> ReportedProgress = new List<(string id, double progress)>();
		public static readonly List<string> ShownUI = new List<string>();

		public static ILocalUser localUser { get { return sLocalUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			ReportedScores.Add((board, score));
			Console.WriteLine("Social.ReportScore " + board + " " + score);
			if (callback != null) callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			ReportedProgress.Add((achievementID, progress));
			Console.WriteLine("Social.ReportProgress " + achievementID + " " + progress);
			if (callback != null) callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			ShownUI.Add("Leaderboard");
			Console.WriteLine("Social.ShowLeaderboardUI");
		}

		public static void ShowAchievementsUI()
		{
			ShownUI.Add("Achievements");
			Console.WriteLine("Social.ShowAchievementsUI");
		}

		internal static void ResetRecorders()
		{
			sLocalUser.mAuthenticated = false;
			ReportedScores.Clear();
			ReportedProgress.Clear();
			ShownUI.Clear();
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		/// <summary>Host-facing: whether Authenticate signed the user in.</summary>
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads the scene the host registered under that name at the end of the current frame
		/// (or at the next Engine.Step when called outside a frame).</summary>
		public static void LoadScene(string sceneName)
		{
			Engine.RequestLoadScene(sceneName);
		}
	}
}
