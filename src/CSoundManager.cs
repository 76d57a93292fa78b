/*
 * Lazily built singleton owning two CPlayer objects: a looping music player persisted under
 * "BGVolume" and a one-shot effects player under "SFXVolume". Pitch and the pause, resume and stop
 * calls fan out to both.
 */
using UnityEngine;

public class CSoundManager {
	static CSoundManager mInstance;
	CPlayer mSFXPlayer;
	CPlayer mMusicPlayer;
	float mfPitch = 1f;

public static CSoundManager Instance 
	{
		get
		{
			// The first access runs Initialize, which creates both player GameObjects.
			if (mInstance == null) 
			{
				mInstance = new CSoundManager ();
				mInstance.Initialize();
			}
			return mInstance;
		}
	}
	public CPlayer MusicPlayer
	{
		get
		{	
			return mMusicPlayer;
		}
	}
	public CPlayer SFXPlayer
	{
		get
		{	
			return mSFXPlayer;
		}
	}
	void Initialize()
	{
		mMusicPlayer = CPlayer.Create();
		mMusicPlayer.SetStorageName("BGVolume");
		mMusicPlayer.SetLoopMode(true);
		mMusicPlayer.gameObject.name = "MusicPlayer";

		mSFXPlayer = CPlayer.Create();
		mSFXPlayer.SetStorageName("SFXVolume");
		mSFXPlayer.SetLoopMode(false);
		mSFXPlayer.gameObject.name = "SFXPlayer";
	}
	public float Pitch
	{
		get
		{
			return mfPitch;
		}
		set
		{
			mfPitch = value;
			mSFXPlayer.SetPitch(mfPitch);
			mMusicPlayer.SetPitch(mfPitch);
		}
	}

	#region Global controls
	public void OnPause()
	{
		mSFXPlayer.Pause();
		mMusicPlayer.Pause();
	}
	public void OnResume()
	{
		mSFXPlayer.Resume();
		mMusicPlayer.Resume();
	}
	public void OnStop()
	{
		mSFXPlayer.Stop();
		mMusicPlayer.Stop();
	}
	#endregion
	

}
