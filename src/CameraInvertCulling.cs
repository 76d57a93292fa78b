/*
 * Flips backface culling only while this camera renders, then restores it.
 */
using UnityEngine;

public class CameraInvertCulling : MonoBehaviour
{

	//*******************
	// Events
	//*******************
	private void OnPreRender()
	{
		GL.SetRevertBackfacing(true);
	}

	private void OnPostRender()
	{
		GL.SetRevertBackfacing(false);
	}
}
