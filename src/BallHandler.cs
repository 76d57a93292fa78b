/*
 * Keeps at most one ball in the scene: CreateNewBall destroys any current ball before
 * instantiating and texturing a new one, and RemoveCurrentBall destroys it without replacing it.
 */
using UnityEngine;

public class BallHandler : MonoBehaviour
{
	public GameObject _BallPrefab;
	private Ball mCurrentBall = null;

	void Awake()
	{
	}

	//생성될 테마볼을 생성, 현재 존재하는 테마볼을 제거
	public Ball CreateNewBall(int ballType)
	{
		if(mCurrentBall != null)
		{
			Object.Destroy(mCurrentBall.gameObject);
			mCurrentBall = null;
		}

		GameObject ballGo = Object.Instantiate(_BallPrefab);
		mCurrentBall = ballGo.GetComponent<Ball>();
		ballGo.name = "Ball";
		// The path is Common.BallTexturePath with the type number appended, so type 3 loads that
		// path followed by "3".
		ballGo.GetComponent<MeshRenderer>().material.mainTexture = Resources.Load(Common.BallTexturePath + ballType) as Texture;

		return mCurrentBall;
	}

	//현재 사용중인 테마볼 삭제
	public void RemoveCurrentBall()
	{
		if(mCurrentBall != null)
		{
			Object.Destroy(mCurrentBall.gameObject);
			mCurrentBall = null;
		}
	}
}
