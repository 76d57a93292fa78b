using UnityEngine;

/// <summary>
/// This script is used to clear PlayerPrefs
/// </summary>
[ExecuteInEditMode]
public class ClearPlayerPrefs : MonoBehaviour {

	public bool _Clear;
	
	// Update is called once per frame
	void Update () {
		// This runs in edit mode, so ticking the box in the inspector wipes every saved preference
		// once.
		if (_Clear) {
			_Clear = false;
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.Save ();
		}
	}
}
