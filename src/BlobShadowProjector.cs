using UnityEngine;

/// <summary>
/// Keeps a projector above _Target and lays the shadow object flat on whatever surface a downward
/// ray hits.
/// </summary>
public class BlobShadowProjector : MonoBehaviour
{
	/* Blob Shadow Script
	 * Place in Empty gameobject alongside shadow prefab
	 * Set to Existing or New prefab under instantiation in Start()
	 * refer to BlobShadowProjector.cs */

	// The object the shadow is cast for
	public Transform _Target;
	
	// Used for optionally changing the shadowcasters collision mask to exclude ignored objects
	public LayerMask _RayCastIgnore = -1;

	// The classic blob shadow prefab
	public GameObject _ShadowPrefab;
	
	// offset for to change where the shadow projector is located
	public Vector3 _ProjectorOffset = new Vector3(0.0f, 5.0f, 0.0f);

	// Offset for height of shadow to 'hover' meassured from normal. Helps stop z-fighting 
	public float _ShadowHoverHeight = 0.2f;

	// Max height considered for when shadow is cast
	public float _MaxShadowHeight = 10.0f;

	// Is color of the shadow static or dynamic
	public bool _StaticHeight = true;

	// Color of shadow prefab
	private Color mColor = new Color(1,1,1,1);	// White	
	
	// Rays for raycasting
	private Ray mRay = new Ray();
	private RaycastHit mRaycastHit = new RaycastHit();
	private Transform mTransform;
	
	// Transform for the shadow object
	private Transform mShadowTransform;

	// is the shadow visible?
	private bool mbVisible = true;
	
	// Direction the raycast should point
	private Vector3 mCurPosition = new Vector3(0,0,0);			
	private Vector3 mDownDirection = new Vector3(0, -1, 0);		
	private Vector3 mvShadowPosition = new Vector3(0, 0, 0);		
	private Vector3 mvHitNormal = new Vector3(0, 0, 0);


	/// <summary>
	/// Caches the transform before CreateShadow or LateUpdate use it.
	/// </summary>
	private void Awake()
	{
		mTransform = transform;
	}
	
	/// <summary>
	/// Must be called before the shadow shows; LateUpdate does nothing while mShadowTransform is
	/// null. _ShadowPrefab and _Target must be set.
	/// </summary>
	public void CreateShadow()
	{
		GameObject shadowGameObject = Instantiate(_ShadowPrefab, transform.position, _ShadowPrefab.transform.rotation);
		mShadowTransform = shadowGameObject.transform;
		// Parenting to the target keeps the shadow with it when it is destroyed or disabled.
		mShadowTransform.parent = _Target;
	}

	// LateUpdate is called once per frame - after everything else has been update
	private void LateUpdate()
	{
		// If we have a shadow prefab
		if(mShadowTransform!=null)
		{
			// get the position of the target
            mCurPosition = _Target.position;
            // Set it to a new position with offset
			mCurPosition.Set(mCurPosition.x+_ProjectorOffset.x, mCurPosition.y+_ProjectorOffset.y, mCurPosition.z+_ProjectorOffset.z);
            // Current position of this gameobject is set new relative to target with offset
			mTransform.position = mCurPosition;
			
			// Define ray origin to be current position
			mRay.origin = mCurPosition;
			// define the direction of the ray
			mRay.direction = mDownDirection;
			
			// Define height of shadow for future raycasting
			float shadowHeight = _MaxShadowHeight;
			
			// Raycast from position of object to terrain below
			if(Physics.Raycast (mRay, out mRaycastHit, _MaxShadowHeight, _RayCastIgnore)==true)
			{
				// Shadow is now visible
				SetShadowVisible(true);
				// Set position to be current
				Vector3 position = transform.position;
				// Define shadow height based on character height 
				shadowHeight = Mathf.Abs(position.y-mRaycastHit.point.y);
				// Define shadow positon by raycast hit
				mvShadowPosition = mRaycastHit.point;
				// Define where shadow should face
				mvHitNormal = mRaycastHit.normal;
				
				// If shadow is not visible (for static height)
				if(mbVisible==false)
				{
					// State that shadow is visible
					mbVisible = true;
					
					// Starts true, so the first SetShadowVisible(false) is what first hides the
					// shadow.
					if(_StaticHeight == true)
					{
						// Mark object to be active
						mShadowTransform.gameObject.SetActive(true);
					}
				}
			
				// If shadow is dynamic
				if(_StaticHeight == false)
				{
					// Scale the shadow based on distance from player and ground
					float alpha = 1.0f - (shadowHeight);
					// Set the colour based on scale
					mColor.a = alpha;
				}
				
				// Finally set the position based on temporary position by raycast and reverse normal
				mvShadowPosition.Set(mvShadowPosition.x+(mvHitNormal.x*_ShadowHoverHeight), mvShadowPosition.y+(mvHitNormal.y*_ShadowHoverHeight), mvShadowPosition.z+(mvHitNormal.z*_ShadowHoverHeight));
				// Change shadow to be same position as raycast hit
				mShadowTransform.position = mvShadowPosition;
				
				// Reverse the normal as off raycast hit
				mvHitNormal.Set(mvHitNormal.x*-1, mvHitNormal.y*-1, mvHitNormal.z*-1);
				// Finally, set rotation of shadow to be normal rotation of ground
				mShadowTransform.rotation = Quaternion.LookRotation(mvHitNormal);
			}
			else
			{
				// Set shadow to be invisible
				SetShadowVisible(false);
			}
		}
	}

	// Function for changing shadow visibility
	public void SetShadowVisible(bool visible)
	{
		// If given visibility is not current visibility
		if(mbVisible != visible)
		{
			// Define given visibility to be current
			mbVisible = visible;
			// Set game object to be true/false given visible 
			mShadowTransform.gameObject.SetActive(mbVisible);
		}
	}
}
