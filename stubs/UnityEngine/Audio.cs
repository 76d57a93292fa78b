// Stand-in for the Unity engine: audio holders (AudioSource, AudioClip, WWW). Nothing plays;
// Play/PlayOneShot record the clip name in AudioSource.Played for tests.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { mName = name ?? string.Empty; }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Host-facing recorder: clip names of Play/PlayOneShot calls, in order.</summary>
		public static readonly List<string> Played = new List<string>();

		internal AudioClip mClip;
		internal bool mLoop;
		internal bool mMute;
		internal float mPitch = 1f;
		internal float mVolume = 1f;
		internal bool mPlayOnAwake = true;
		internal bool mPlaying;

		public AudioClip clip { get { return mClip; } set { mClip = value; } }

		/// <summary>True after Play until Stop/Pause (clips have no length here).</summary>
		public bool isPlaying { get { return mPlaying; } }

		public bool loop { get { return mLoop; } set { mLoop = value; } }

		public bool mute { get { return mMute; } set { mMute = value; } }

		public float pitch { get { return mPitch; } set { mPitch = value; } }

		public float volume { get { return mVolume; } set { mVolume = value; } }

		public bool playOnAwake { get { return mPlayOnAwake; } set { mPlayOnAwake = value; } }

		public void Play()
		{
			if ((object)mClip == null) return;
			Played.Add(mClip.name);
			mPlaying = true;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if ((object)clip == null) return;
			Played.Add(clip.name);
		}

		public void Pause() { mPlaying = false; }

		public void Stop() { mPlaying = false; }
	}

	/// <summary>A finished download: GetAudioClip answers a clip named after the url's file name.</summary>
	public class WWW
	{
		readonly string mUrl;

		public WWW(string url) { mUrl = url ?? string.Empty; }

		public AudioClip GetAudioClip(bool threeD)
		{
			string path = mUrl;
			int q = path.IndexOf('?');
			if (q >= 0) path = path.Substring(0, q);
			int slash = System.Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
			string file = slash >= 0 ? path.Substring(slash + 1) : path;
			return new AudioClip(System.IO.Path.GetFileNameWithoutExtension(file));
		}
	}
}
