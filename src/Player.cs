/*
 * Drives one bowler's turn from ball spawn to release. IsYourTurn spawns a ball at the throw
 * position and grows it in with an elastic scale action; when that finishes, the player enters
 * position adjustment and Update dispatches on the state. A sideways drag started on the ball
 * slides it within the lane limits. A drag that leaves the ball's height hands the same touch to
 * aiming, where an arrow shows direction and strength. Releasing throws the ball along the arrow,
 * after which touch and device tilt push it sideways.
 */
using UnityEngine;
using CAnimationFramework;
using CAnimationFramework.CAction;

public class Player : MonoBehaviour 
{
	public string _PlayerName = "Player";
	public Vector3 _PlayerThrowPosition = new Vector3(0,0,0);
	
	public bool _IsAI;
	public int _PlayerType;
	public int _BallType;
	
	/// <summary>
	/// Camera sits this far from the ball: up 0.5 and back 1.4.
	/// </summary>
	Vector3 mCameraViewOffset = new Vector3(0f,0.5f,-1.4f);
	
	Ball mBall;
	PlayerDirectionControl mPlayerDirectionControl;
	CameraFollow mCameraFollow;
	
	BallHandler mBallHandler;
	
	Transform mBallTransform;
	
	Rigidbody mBallRigidBody;
	/// <summary>
	/// Vertical plane facing -z through the throw position; touch rays are cast onto it to turn
	/// screen positions into world positions.
	/// </summary>
	Plane mBallBasePositionPlane;

 	Vector3 mvBallBasePosition;
	
	/// <summary>
	/// Sideways limits relative to the throw position: x is the leftmost offset, y the rightmost.
	/// </summary>
	Vector2 mBallRange = new Vector2(-0.45f,0.45f);
	
	Vector3 mCurTouchPos   = new Vector3(0,0,0);
	/// <summary>
	/// Ball x minus the touch hit x at grab time, so a drag keeps the ball's offset under the
	/// finger instead of snapping it to the finger.
	/// </summary>
	Vector3 mCurTouchPosOffset = new Vector3(0,0,0);
		
	Vector3 mvTouchBegPos;
	Vector3 mTouchDifference = new Vector3(0,0,0);
	
	CActionSet mBallActionSet;
	
	ePlayerState mePlayerState;
	
	/// <summary>
	/// True while a touch that began on the ball is still held, including across the switch from
	/// adjusting to aiming.
	/// </summary>
	bool mbTouch;
	
	public static Player Create(string playerName, Vector3 throwPosition, int playerType, int ballType, bool isAI)
	{
		GameObject playerObject = new GameObject();
		playerObject.name = "Player";
		
		Player player = playerObject.AddComponent<Player>();
		player.SetPlayerDetails(playerName, throwPosition,playerType,ballType,isAI);
		
		return player;
	}
	
	void SetPlayerDetails(string playerName, Vector3 throwPosition, int playerType, int ballType, bool isAI)
	{
		_PlayerName = playerName;
		_PlayerThrowPosition = throwPosition;
		_PlayerType = playerType;
		_BallType = ballType;
		
		_IsAI = isAI;
	}
	
	/// <summary>
	/// Must run before Update does anything, since it sets the ball transform Update checks. State
	/// stays None during the scale-in, so input is ignored until IsReadyToThrow runs.
	/// </summary>
	public void IsYourTurn()
	{
		mePlayerState = ePlayerState.None;
		
		mCameraFollow = Register._CameraFollow;
		mBallHandler = Register._GamePlayHandler._BallHandler;
		
		mBallHandler.RemoveCurrentBall();
		
		mBall = mBallHandler.CreateNewBall(_BallType);
		
		mBallTransform = mBall.transform;
		mvBallBasePosition = _PlayerThrowPosition;

		mBallTransform.position = mvBallBasePosition;
		
		mBallRigidBody = mBallTransform.GetComponent<Rigidbody>();
		
		mCameraFollow.SetPositionAndAngle(mBallTransform.position + mCameraViewOffset, new Vector3(5.2f,0,0));
		
		mBallBasePositionPlane = new Plane(new Vector3(0,0,-1),mvBallBasePosition);
		
		mBallTransform.localScale = new Vector3(0,0,0);

		GameObject playerDirectionControl = Instantiate(Register._GamePlayHandler._PlayerDirectionControlPrefab);
		mPlayerDirectionControl = playerDirectionControl.GetComponent<PlayerDirectionControl>();
		mPlayerDirectionControl.transform.position = mBallTransform.position;
		mPlayerDirectionControl.SetPlayerThrowDirection(new Vector3(0,-90,0));
		// The arrow stays hidden at zero scale until an aiming drag sizes it.
		mPlayerDirectionControl._ArrowHolder.transform.localScale = new Vector3(0,0,0);

		// Grows the ball from zero to the prefab's scale over 1.0 with an elastic ease-out;
		// IsReadyToThrow is the completion callback.
		CScaleTo ballScale = CScaleTo.Scale(mBallTransform,mBallHandler._BallPrefab.transform.localScale,1.0f);
		CEaseElastic ballScaleEaseElastic = CEaseElastic.EaseWith(ballScale,EaseType.EaseOut);
		
		mBallActionSet = CActionSet.CreateWithMainAction(ballScaleEaseElastic,IsReadyToThrow,eActionUpdateMode.Update,eActionTimeMode.FPSDependant);
		
		CSharedActionsHandler.Instance.RunActionSet(mBallActionSet);
	}
	
	void IsReadyToThrow()
	{
		mePlayerState = ePlayerState.AdjustingPosition;
		mBallActionSet = null;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(mBallTransform == null)return;
		
		switch(mePlayerState)
		{
		case ePlayerState.Threw_Ball:
			
			WhenBallIsMoving();
			
			break;
			
		case ePlayerState.AdjustingPosition:
			
			CheckAdjustPosition();
			
			break;
			
		case ePlayerState.Ready_To_Throw:

			CheckThrowAction();

			break;
		}
	}
	
	
    /// <summary>
    /// Steers the rolling ball. Touch x is re-centred and divided by the width, giving -0.5 at the
    /// left edge to 0.5 at the right; a touch at three quarters of the width gives 0.25.
    /// ForceMode.Acceleration ignores mass, so multiplying by mass makes the push grow with it.
    /// Tilt adds a second push every frame, whether or not the screen is touched.
    /// </summary>
    void WhenBallIsMoving()
    {
		if(Input.GetMouseButton(0))
		{
			mCurTouchPos = Input.mousePosition;
		 	
			mCurTouchPos.x = mCurTouchPos.x - Screen.width/2f;
			mCurTouchPos.x = mCurTouchPos.x/Screen.width;
			mCurTouchPos.y = mCurTouchPos.y/Screen.height;
			
			mBallRigidBody.AddForce(new Vector3(mCurTouchPos.x * mBallRigidBody.mass,0,0),ForceMode.Acceleration);
		}
		
		mBallRigidBody.AddForce(new Vector3(Input.acceleration.x * mBallRigidBody.mass,0,0),ForceMode.Acceleration);
    }
	
	/// <summary>
	/// Touch positions are normalized to 0..1 of the screen, so they share units with
	/// mvTouchBegPos.
	/// </summary>
	void CheckAdjustPosition()
	{
		mCurTouchPos = Input.mousePosition;
		
		mCurTouchPos.x = mCurTouchPos.x/Screen.width;
		mCurTouchPos.y = mCurTouchPos.y/Screen.height;
		
		// A press grabs only when the ray's nearest hit is the ball.
		if(Input.GetMouseButtonDown(0))
		{
			if(CheckRayCastBall())
			{
				if(mbTouch == false)
				{
					mvTouchBegPos = mCurTouchPos;
					
					float dist;
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					
					mBallBasePositionPlane.Raycast(ray,out dist);
					
					mCurTouchPosOffset.Set(0,0,0);
					mCurTouchPosOffset.x = mBallTransform.position.x - ray.GetPoint(dist).x;
					
					mbTouch = true;
				}
			}
		}
		else if(mbTouch)
		{
			float dist;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			mBallBasePositionPlane.Raycast(ray,out dist);
			
			Vector3 hitPoint = ray.GetPoint(dist);
			
			hitPoint += mCurTouchPosOffset;
			
			Vector3 tempPos = mBallTransform.position;
			
			// The hit point lies on the vertical plane, so its y tracks how far the finger moved
			// up or down. Within 0.1 of the ball's height, the drag counts as a sideways slide.
			float yOffset = hitPoint.y - tempPos.y;
			
			if(Mathf.Abs(yOffset) <= 0.1f)
			{
				tempPos.x = hitPoint.x;
				
				if(tempPos.x > mvBallBasePosition.x + mBallRange.y)		
				{
					tempPos.x = mvBallBasePosition.x + mBallRange.y;
				}
				else if(tempPos.x < mvBallBasePosition.x + mBallRange.x)		
				{
					tempPos.x = mvBallBasePosition.x + mBallRange.x;
				}
				mBallTransform.position = tempPos;
				
				Vector3 rotationEuler = new Vector3(0,0,0);
				
				// Spins the ball to look rolled, at 250 degrees per 0.45 of offset: x at base +
				// 0.45 gives -250, and base - 0.45 gives +250.
				rotationEuler.z =  (mvBallBasePosition.x - tempPos.x) * (250 / Mathf.Abs(mBallRange.x));

				mBallTransform.localEulerAngles = rotationEuler;
				
				if(mPlayerDirectionControl != null)
				{
					mPlayerDirectionControl.transform.position = mBallTransform.position;
				}
			}
			else
			{
				// Moving off the ball's height turns the drag into aiming. mbTouch stays true, and
				// the aim is measured from this position.
				mvTouchBegPos = mCurTouchPos;
				mePlayerState = ePlayerState.Ready_To_Throw;
				return;
			}
			
		}
		
		
		// Releasing a slide re-centres the camera on the ball's new position; the state remains
		// AdjustingPosition.
		if(Input.GetMouseButtonUp(0))
		{
			if(mbTouch)
			{
				mvTouchBegPos = mCurTouchPos;
				
				mCameraFollow.MoveToPosition(mBallTransform.position + mCameraViewOffset,5,FinishedAdjustingBallPosition);
				mePlayerState = ePlayerState.AdjustingPosition;
				
				mbTouch = false;
			}
		}
	}
	
	/// <summary>
	/// Aiming. Drag length is squared in normalized screen units. The 0.6 on x only affects the
	/// angle, since sqrDif is taken before it.
	/// </summary>
	void CheckThrowAction()
	{
		mCurTouchPos = Input.mousePosition;
		
		mCurTouchPos.x = mCurTouchPos.x/Screen.width;
		mCurTouchPos.y = mCurTouchPos.y/Screen.height;
		
		if(mbTouch)
		{
			mTouchDifference.Set(mCurTouchPos.x - mvTouchBegPos.x, mCurTouchPos.y - mvTouchBegPos.y, mCurTouchPos.z - mvTouchBegPos.z);
			float sqrDif = Vector3.SqrMagnitude(mTouchDifference);
			
			mTouchDifference.x *= 0.6f;
			
			// Dragging back over the ball cancels aiming: the arrow resets and hides, and the
			// state returns to adjusting. mbTouch is still set, so the same drag continues as a
			// slide.
			if(CheckRayCastBall())
			{
				float dist;
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				mBallBasePositionPlane.Raycast(ray,out dist);
				
				mCurTouchPosOffset.Set(0,0,0);
				mCurTouchPosOffset.x = mBallTransform.position.x - ray.GetPoint(dist).x;
				mbTouch = true;
				
				mPlayerDirectionControl.SetPlayerThrowDirection(new Vector3(0,-90,0));
		 		mPlayerDirectionControl._ArrowHolder.transform.localScale = new Vector3(0,0,0);
				
				mePlayerState = ePlayerState.AdjustingPosition;
				
				return;
			}
			
			// Arrow size is the squared length over 0.05, capped at 1. A drag of 0.1 gives 0.01 /
			// 0.05 = 0.2; full size comes at about 0.22.
			sqrDif /= 0.05f;
			if(sqrDif > 1)sqrDif = 1;
			
			// A downward drag is mirrored to point up and its size multiplied by 20, so it reaches
			// full size at a length of 0.05.
			if(mTouchDifference.y < 0)
			{
				mTouchDifference *= -1;
				
				sqrDif *= 20;
				
				if(sqrDif> 1)sqrDif = 1;
			}
			
	 		mPlayerDirectionControl._ArrowHolder.transform.localScale = new Vector3(sqrDif,sqrDif,sqrDif); 

			float rotAngle = Mathf.Atan2(mTouchDifference.y, mTouchDifference.x);
			rotAngle *= Mathf.Rad2Deg;
			
			// Only angles within 10 degrees of straight up turn the arrow; other angles leave the
			// last accepted direction. Example: dx 0.05 and dy 0.3 give x 0.03 and about 84
			// degrees, accepted; dx 0.1 gives about 79 degrees, ignored.
			if(rotAngle <= 100 && rotAngle >= 80)
			{
				mPlayerDirectionControl.SetPlayerThrowDirection(new Vector3(0,rotAngle*-1,0));
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			if(mbTouch)
			{
				// Throws along the arrow's local right axis. ThrowBall normalizes the vector, so
				// neither the 8 nor the arrow's size changes the speed.
				ThrowBall(mPlayerDirectionControl._ArrowHolder.transform.right * 8,0);
				mbTouch = false;
			}
		}
	}
	
	void FinishedAdjustingBallPosition()
	{
		mePlayerState = ePlayerState.AdjustingPosition;
	}
	
	void ThrowBall(Vector3 velocity,float angularMomentum)
	{
		CSoundManager.Instance.SFXPlayer.Play(Common.SFX_BallRoll,1f);
		CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Throw,1f);

		// Speed is random between 10 and 12, whatever the drag length.
		velocity = Vector3.Normalize(velocity) * Random.Range (10f,12f);
		
		if(mBallTransform != null)
		{
			mePlayerState = ePlayerState.Threw_Ball;
			Rigidbody rigidBody = mBallTransform.GetComponent<Rigidbody>();
			// Hands the ball to physics and lets it spin up to 20 rad/s.
			rigidBody.isKinematic = false;
			rigidBody.velocity = velocity;
			rigidBody.maxAngularVelocity = 20;
			
			mCameraFollow.Follow(mBallTransform);
			Register._GamePlayHandler._GameModeHandler.PlayerDidThrowBall();
		}
		
		if(mPlayerDirectionControl != null)
		{
			Destroy(mPlayerDirectionControl.gameObject);
			mPlayerDirectionControl = null;
		}
	}
	
	/// <summary>
	/// True only when the nearest collider under the pointer is the ball's, so anything in front of
	/// the ball blocks the grab.
	/// </summary>
	bool CheckRayCastBall()
	{
		bool clickedBall = false;
		RaycastHit rayCastHit;
		
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray,out rayCastHit))
		{
			if(rayCastHit.transform == mBallTransform)
			{
				clickedBall = true;
			}
		}
		
		return clickedBall;
	}
	
	/// <summary>
	/// Destroying the player also destroys its ball and any arrow still showing.
	/// </summary>
	void OnDestroy()
	{
		RemoveCurrentBall();
		
		if(mPlayerDirectionControl != null)
		{
			Destroy(mPlayerDirectionControl.gameObject);
			mPlayerDirectionControl = null;
		}
		
	}
	
	/// <summary>
	/// Nulling the reference also stops Update, which returns early when there is no ball.
	/// </summary>
	public void RemoveCurrentBall()
	{
		if(mBallTransform != null)
		{
			Destroy(mBallTransform.gameObject);
			mBallTransform = null;
		}
	}
}
