/*
 * Tracks one pin's physical state: SaveInitialTransform records its starting pose, and
 * LoadInitialState and SetPositionWitOffset read that pose back. ResetForces and ActivateRigidBody
 * control its rigidbody. Collisions and per-frame checks set flags for whether it was hit, lies in
 * the gutter or stands upright. After _Collected is set, collisions and Update are ignored.
 */
using UnityEngine;

public class Pin : MonoBehaviour
{
	public PinSetter _PinSetter;
	public ePinType _PinType;
	public int _PinNo = 0;
	public bool _IsSleeping = true;
	public bool _InGutter = false;
	public bool _Collected = false;
	[HideInInspector] public bool _Straight = true;
	private Transform mTransform = null;
	private Rigidbody mRigidBody = null;

	private Quaternion mDefaultRotation = new Quaternion();
	private Vector3 mvInitialPos = new Vector3();
	private Vector3 mvInitialEulerAngles = new Vector3();

	void Awake()
	{
		mTransform = transform;
		mRigidBody = GetComponent<Rigidbody>();
		mRigidBody.Sleep();
		_IsSleeping = true;
		_InGutter = false;
		_Collected = false;
		_Straight = true;
	}

	//핀의 Transform 값을 저장하는 함수
	public void SaveInitialTransform()
	{
		mTransform = transform;
		mvInitialPos = mTransform.position;
		mvInitialEulerAngles = mTransform.localEulerAngles;
		// Kept as the reference orientation that Update compares against to decide whether the pin
		// is upright.
		mDefaultRotation = mTransform.rotation;
		_IsSleeping = true;
		_InGutter = false;
		_Collected = false;
		_Straight = true;

		if(mRigidBody == null) mRigidBody = GetComponent<Rigidbody>();
		mRigidBody.Sleep();
	}

	//핀의 Transform을 원래의 상태로 되돌림
	public void LoadInitialState()
	{
		// Rotation comes back from the saved local Euler angles. Velocity is left alone here, and
		// ResetForces clears it.
		mTransform.position = mvInitialPos;
		mTransform.localEulerAngles = mvInitialEulerAngles;
		_IsSleeping = true;
		_InGutter = false;
		_Collected = false;
		_Straight = true;
	}

	//핀의 초기 위치에 값을 입력받아 더해서 위치를 지정함
	public void SetPositionWitOffset(Vector3 offset)
	{
		// Depends on SaveInitialTransform having run first. Before that, the stored position is
		// the zero vector.
		mTransform.position = mvInitialPos + offset;
	}

	//핀의 현재 운동량을 초기화
	public void ResetForces()
	{
		if(mRigidBody == null) mRigidBody = GetComponent<Rigidbody>();
		mRigidBody.velocity = new Vector3(0, 0, 0);
		mRigidBody.angularVelocity = new Vector3(0, 0, 0);
		mRigidBody.Sleep();
	}

	//핀의 Rigidbody 활성화 시킴
	public void ActivateRigidBody(bool activate)
	{
		if(activate)
		{
			mRigidBody.useGravity = true;
			mRigidBody.isKinematic = false;
		}
		else
		{
			mRigidBody.useGravity = false;
			mRigidBody.isKinematic = true;
		}
	}

	//핀이 충돌했을 때 처리를 담당하는 부분
	void OnCollisionEnter(Collision collision)
	{
		// Collected pins make no sound and change no flags.
		if(_Collected) return;
		
		float relativeSpeed = collision.relativeVelocity.magnitude;

		//충돌한 대상이 테마볼이면
		if(collision.collider.name.Contains("Ball"))
		{
			_Straight = false;
			_IsSleeping = false;

			if(relativeSpeed >= 2.0f) 
			{
				// Volume is the impact speed divided by 5, capped at 1.5. A speed of 4 gives 0.8,
				// and 10 or more gives 1.5. Impacts below 2 make no sound.
				float volume = relativeSpeed / 5.0f;
				if(volume > 1.5f) volume = 1.5f;
				CSoundManager.Instance.SFXPlayer.Play(Common.SFX_PinHitBall, volume);
			}
		}
		//충돌한 대상이 핀이면
		else if(collision.collider.name.Contains("Pin"))
		{
			_Straight = false;
			_IsSleeping = false;

			if(relativeSpeed >= 2.0f) 
			{
				float volume = relativeSpeed / 5.0f;
				if(volume > 1.5f) volume = 1.5f;
				CSoundManager.Instance.SFXPlayer.Play(Common.SFX_PinHitPin, volume);
			}
		}
		//레일 끝의 Gutter에 처박혔을 때
		else if(collision.collider.tag == "Gutter")
		{
			_Straight = false;
			// The rigidbody is woken so the gutter push in Update acts on it at once.
			mRigidBody.WakeUp();
			_IsSleeping = false;
			_InGutter = true;
		}
	}

	void OnCollisionExit(Collision collision)
	{
		if(collision.collider.tag == "Gutter")
		{
			//Gutter에서 탈출했으면
			_InGutter = false;
			_IsSleeping = false;
		}
	}

	void Update()
	{
		if(_Collected) return;

		//Gutter에 떨어져 있는 핀에 밑으로 향하는 힘을 가해줌
		if(_InGutter)
		{
			mRigidBody.WakeUp();
			// Acceleration mode ignores mass, so every pin in the gutter is pushed along world +Z
			// at 9.81 units per second squared.
			mRigidBody.AddForce(new Vector3(0, 0, 9.81f), ForceMode.Acceleration);
			_IsSleeping = false;
			return;
		}

		//핀이 구르지 않고 한 곳에 서 있을 때의 처리
		if(!_IsSleeping && mRigidBody.IsSleeping())
		{
			//해당 핀의 4원수를 읽어옴
			float fRotationAlignment = Mathf.Abs(Quaternion.Dot(mDefaultRotation, mTransform.rotation));
			if(fRotationAlignment <= 0.99f)
			{
				_Straight = false;
			}
			else
			{
				_Straight = true;
			}
			
			// Once this is set, the check runs only once per settle, until a collision clears the
			// flag again.
			_IsSleeping = true;
		}
	}
}
