/*
 * On Start, optionally empties both shared players, registers its music and effect clips with them
 * by clip name, then destroys its own GameObject.
 */
using UnityEngine;

public class CPlayList : MonoBehaviour {
	public AudioClip[] _MusicList;
	public AudioClip[] _SFXList;
	public bool _ClearPrevious = false;

	void Start () {	
		if(_ClearPrevious)
		{
			CSoundManager.Instance.MusicPlayer.Clear();
			CSoundManager.Instance.SFXPlayer.Clear();
		}
		CSoundManager.Instance.MusicPlayer.PreLoadClips(_MusicList);
		CSoundManager.Instance.SFXPlayer.PreLoadClips(_SFXList);
		Destroy(this.gameObject);
	}
}
