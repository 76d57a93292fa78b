/*
 * Gives the ball a blob shadow: on Awake a separate, unparented projector object is created, aimed
 * at this ball's transform, configured with the ball's prefab and ignore layers, and then asked to
 * build the shadow.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
	public GameObject _ShadowPrefab;
	public LayerMask _ShadowIgnoreLayers;
	
	private BlobShadowProjector mBlobShadowProjector = null;
	
	void Awake()
	{
		GameObject blobShadowProjectorGo = new GameObject();
		blobShadowProjectorGo.name = "BlobShadowProjector";
		mBlobShadowProjector = blobShadowProjectorGo.AddComponent<BlobShadowProjector>();
		mBlobShadowProjector._Target = transform;
		mBlobShadowProjector._ShadowPrefab = _ShadowPrefab;
		mBlobShadowProjector._ShadowHoverHeight = 0.01f;
		mBlobShadowProjector._RayCastIgnore = _ShadowIgnoreLayers;
		mBlobShadowProjector._ProjectorOffset = new Vector3(0, 1f, 0);
		mBlobShadowProjector._StaticHeight = false;
		mBlobShadowProjector._MaxShadowHeight = 2f;
		// Called only after every setting above has been assigned.
		mBlobShadowProjector.CreateShadow();
	}
}
