/*
 * Wraps one AudioSource on a GameObject that survives scene loads; Create adds the source before
 * anything else touches it. Clips are cached in a table keyed by name, filled by PreLoadClips or,
 * on a miss in Play, by loading a file near the application data folder. Volume and mute are
 * mirrored into PlayerPrefs under keys chosen by SetStorageName. Loop mode decides whether
 * PlayClip starts one looping clip or fires overlapping one-shots.
 */
using UnityEngine;
using System.Collections;

public class CPlayer : MonoBehaviour {
	AudioSource mAudioSource;
	float mfVolume = 1f;
	bool mbMute = false;
	Hashtable mClipTable = new Hashtable();

	string mStorageName = "Volume";
	string mMuteName = "VolumeMute";
	/// <summary>
	/// Name of the clip last started in loop mode; empty means none, so the next looping PlayClip
	/// always starts.
	/// </summary>
	string mCurrentAudioClip = string.Empty;

	public static CPlayer Create()
	{
		GameObject go = new GameObject();
		go.name = "AudioPlayer";
		CPlayer tCPlayer = go.AddComponent<CPlayer>();
		tCPlayer.SetAudioSource(go.AddComponent<AudioSource>());
		DontDestroyOnLoad(go);
		return tCPlayer;
	}
	public float Volume
	{
		get
		{
			return mfVolume;
		}
		set
		{
			mfVolume = value;
			mAudioSource.volume = mfVolume;
			if(mStorageName != string.Empty)
			{
				PlayerPrefs.SetFloat(mStorageName, mfVolume);
			}
		}
	}
	public bool Mute
	{
		get
		{
			return mbMute;
		}
		set
		{
			mbMute = value;
			mAudioSource.mute = mbMute;
			if(mMuteName != string.Empty)
			{
				PlayerPrefs.SetInt(mMuteName, mbMute ? 1 : 0);
			}
		}
	}
	public void SetStorageName(string pStorageName)
	{
		mStorageName = pStorageName;
		// The mute key is derived from the volume key, so "BGVolume" gives "BGVolumeMute"; an
		// empty storage name stops volume persistence only, because the mute key then becomes
		// "Mute".
		mMuteName = pStorageName + "Mute";

		// A missing key falls back to the default and is written at once, so the key exists on the
		// next run.
		mfVolume = 1f;
		if(mStorageName != string.Empty)
		{
			if(PlayerPrefs.HasKey(mStorageName))
			{
				mfVolume = PlayerPrefs.GetFloat(mStorageName);
			}
			else
			{
				PlayerPrefs.SetFloat(mStorageName, mfVolume);
			}
		}

		mbMute = false;
		if(mMuteName != string.Empty)
		{
			if(PlayerPrefs.HasKey(mMuteName))
			{
				mbMute = PlayerPrefs.GetInt(mMuteName) == 1;
			}
			else
			{
				PlayerPrefs.SetInt(mMuteName, mbMute ? 1 : 0);
			}
		}
		// Values are pushed to the source directly rather than through the property setters, so
		// nothing is written back to PlayerPrefs here.
		mAudioSource.volume = mfVolume;
		mAudioSource.mute = mbMute;
	}
	public void SetAudioSource(AudioSource pSource)
	{
		mAudioSource = pSource;
		mAudioSource.playOnAwake = false;
	}
	public void SetLoopMode(bool pbLoop)
	{
		mAudioSource.loop = pbLoop;
	}
	public void Play(string pClipName, float volume = 1f)
	{
		if(mClipTable.Contains(pClipName))
		{
			AudioClip tClip = (AudioClip)mClipTable[pClipName];
			PlayClip(tClip, volume);
		}
		else
		{
			// On a miss the clip is only loaded into the table, not played, so it sounds on a
			// later Play with the same name; standalone builds step up from the data folder, two
			// levels on macOS and one on Windows.
			string sPath = Application.dataPath;
			if(Application.platform == RuntimePlatform.OSXPlayer)
			{
				sPath += "/../../";
			}
			else if(Application.platform == RuntimePlatform.WindowsPlayer)
			{
				sPath += "/../";
			}
			LoadFile(sPath , pClipName);
		}
	}
	public void PreLoadClips(AudioClip[] pClips)
	{
		foreach(AudioClip tClip in pClips)
		{
			if(!mClipTable.Contains(tClip.name))
			{
				mClipTable.Add(tClip.name, tClip);
			}
		}
	}
	public void PlayClip(AudioClip pClip, float volume = 1f)
	{
		if(mAudioSource.loop)
		{
			//Is it already playing the required sound ?
			//If it is then don't fire it again else it will loop endlessly
			if(mCurrentAudioClip != pClip.name)
			{
				mCurrentAudioClip = pClip.name;
				mAudioSource.clip = pClip;
				mAudioSource.Play();
			}
		}
		else
		{
			// One-shots overlap each other and leave mCurrentAudioClip and the source's clip
			// untouched.
			mAudioSource.PlayOneShot(pClip,volume);
		}
	}
	public void Pause()
	{
		mAudioSource.Pause();
	}
	public void Resume()
	{
		// Only loop-mode PlayClip sets the source's clip, so one-shots are never restarted here.
		if(null != mAudioSource.clip)
		{
			mAudioSource.Play();
		}
	}
	public void Stop()
	{
		// The current clip name is cleared even while paused, so after a stop the same looping
		// clip can start again.
		mCurrentAudioClip = string.Empty;
		if(mAudioSource.isPlaying)
		{
			mAudioSource.Stop();
		}
	}
	public void Clear()
	{
		Stop();
		mAudioSource.clip = null;
		mClipTable.Clear();
	}
	public void SetPitch(float pPitchValue)
	{
		mAudioSource.pitch = pPitchValue;
	}
	void LoadFile(string path, string clipName)
	{
		WWW www = new WWW("file://" + System.IO.Path.Combine(path, clipName));
		AudioClip clip = www.GetAudioClip(false);
		// The requested file name itself becomes the table key, and a clip is stored only if
		// GetAudioClip returned one and the name is not yet cached.
		if (clip != null && !mClipTable.Contains(clipName)) {
			mClipTable.Add(clipName, clip);
		}
	}
}
