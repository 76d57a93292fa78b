/*
 * Drives the ball selection menu. Start reads the mode number from PlayerPrefs, titles the screen
 * and places a textured ball clone under each of nine ball slots. It then puts three selection
 * circles on the first three balls and overlays a lock on each ball whose PlayerPrefs lock flag is
 * 1. Clicks are ignored until the entry animation completes. A ball button either toggles a circle
 * through SetSelectedCircle, which records for each circle the ball it sits on (-1 when hidden),
 * or, for a locked ball from the fourth on, clears that ball's lock flag and rebuilds every lock
 * overlay.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ball Selection.
/// </summary>
public class BallSelection : MenuItemManager
{
	/// <summary>
	/// Balls package
	/// </summary>
	public Texture[] _goTexArray;
	/// <summary>
	/// Title Text
	/// </summary>
	public GameObject _goTitleTxt;
	/// <summary>
	/// Prefab Ball
	/// </summary>
	public GameObject _goBall;
	/// <summary>
	/// Player Select
	/// </summary>
	public GameObject _goPlayer2Btn;
	/// <summary>
	/// Selected circle.
	/// </summary>
	public GameObject _goSelectedCircle;
	/// <summary>
	/// Lock.
	/// </summary>
	public GameObject _goLock;
	/// <summary>
	/// Ball list
	/// </summary>
	public GameObject[] _goBallArray;
    /// <summary>
    /// Flag set
    /// </summary>
    private bool mbAcceptClick;
	/// <summary>
	/// Mode no
	/// 1 Practice
	/// 2 Quick strike
	/// 3 Pass n Play
	/// 4 Trick Shot
	/// </summary>
	private int miModeNo;
	/// <summary>
	/// Selected circle list.
	/// </summary>
	private GameObject[] mgoSelectedCircleArray = new GameObject[3];
	/// <summary>
	/// Index of the circle that the next selection reuses when all three circles are in use;
	/// InitializeSelectedCircle leaves it at 2.
	/// </summary>
	private int miLastSelectedCircle;
	/// <summary>
	/// For each of the three circles, the index of the ball it marks, or -1 while that circle is
	/// hidden.
	/// </summary>
	public int[] miSelectedCircleArray = new int[3];
	/// <summary>
	/// Lock list.
	/// </summary>
	private List<GameObject> mlsLockList = new List<GameObject>();
	/// <summary>
	/// Buy Ball No
	/// </summary>
	private int miBuyBallNo;

	/// <summary>
	/// Clicks are blocked before anything is built, and the mode is read first because SetTitle and
	/// SetPlayers both depend on it.
	/// </summary>
	private void Start()
    {
        mbAcceptClick = false;

        miModeNo = PlayerPrefs.GetInt("ModeNo");

		SetTitle();
		SetBalls ();
		SetPlayers ();
		InitializeSelectedCircle ();

		InitializeBallLock ();
		DoEntryAnimation ();
	}

	/// <summary>
	/// Initialize Ball Lock
	/// </summary>
	private void InitializeBallLock()
	{
		// The key is built from Common.BallLocked and the slot index. Only a stored 1 counts as
		// locked, so a missing key, which GetInt reads as 0, leaves the ball unlocked.
		for (int i = 0; i < _goBallArray.Length; i++) {
			if (PlayerPrefs.GetInt (Common.BallLocked + i) == 1) {
				GameObject goLockClone = Instantiate (_goLock);
				// The lock prefab's own position acts as an offset from the slot's position.
				goLockClone.transform.position = _goBallArray [i].transform.position + _goLock.transform.position;
				goLockClone.transform.parent = _goBallArray [i].transform;
				// Kept so DestroyAllBallLock can remove every overlay before they are rebuilt.
				mlsLockList.Add (goLockClone);
			}
		}
	}

	/// <summary>
	/// Initializes the Selected Circles on the first three balls
	/// </summary>
	private void InitializeSelectedCircle()
	{
		// Needs at least three slots. Circle i starts on ball i, which gives {0,1,2} with
		// miLastSelectedCircle ending at 2.
		for (int i = 0; i < 3; i++) {
			mgoSelectedCircleArray [i] = Instantiate (_goSelectedCircle);
			mgoSelectedCircleArray [i].transform.position = _goBallArray [i].transform.position;
			mgoSelectedCircleArray [i].transform.parent = _goBallArray [i].transform;

			miLastSelectedCircle = i;
			miSelectedCircleArray [i] = i;
		}
	}

	/// <summary>
	/// Sets the selected circle.
	/// </summary>
	/// <param name="iBallNo">Ball No.</param>
	private void SetSelectedCircle(int iBallNo)
	{
		// Counts the circles in use that come before any circle already on the clicked ball.
		int iUsedCircleCount = 0;
		for (int i = 0; i < 3; i++) {

			// Clicking a ball that already has a circle deselects it. The circle is hidden, parked
			// under slot i (the circle's own index), marked -1 and chosen as the next one to
			// reuse.
			if (miSelectedCircleArray[i] == iBallNo) {
				mgoSelectedCircleArray [i].transform.position = _goBallArray [i].transform.position;
				mgoSelectedCircleArray [i].transform.parent = _goBallArray [i].transform;
				mgoSelectedCircleArray [i].GetComponent<SpriteRenderer>().enabled = false;
				miSelectedCircleArray [i] = -1;
				miLastSelectedCircle = i;
				return;
			}

			// Counted only when this circle is not on the clicked ball, because a match returns
			// above.
			if (miSelectedCircleArray [i] != -1) {
				iUsedCircleCount = iUsedCircleCount + 1;
			}
		}
		Debug.Log (iUsedCircleCount);
		// With all three in use, the circle at miLastSelectedCircle moves to the new ball.
		// Example: {0,1,2} with last 2, then click ball 5, gives {0,1,5}.
		if (iUsedCircleCount == 3) {
			mgoSelectedCircleArray [miLastSelectedCircle].GetComponent<SpriteRenderer> ().enabled = true;
			mgoSelectedCircleArray [miLastSelectedCircle].transform.position = _goBallArray [iBallNo].transform.position;
			mgoSelectedCircleArray [miLastSelectedCircle].transform.parent = _goBallArray [iBallNo].transform;
			// Scale is reset after reparenting because localScale is relative to the new slot's
			// transform.
			mgoSelectedCircleArray [miLastSelectedCircle].transform.localScale = Vector3.one;
			miSelectedCircleArray [miLastSelectedCircle] = iBallNo;
		
		} else if (iUsedCircleCount == 2) {

			// Exactly one circle is free, and this loop finds it.
			for (int i = 0; i < 3; i++) {
				if (miSelectedCircleArray [i] == -1) {
					miLastSelectedCircle = i;
				}
			}

			mgoSelectedCircleArray [miLastSelectedCircle].GetComponent<SpriteRenderer> ().enabled = true;
			mgoSelectedCircleArray [miLastSelectedCircle].transform.position = _goBallArray [iBallNo].transform.position;
			mgoSelectedCircleArray [miLastSelectedCircle].transform.parent = _goBallArray [iBallNo].transform;
			mgoSelectedCircleArray [miLastSelectedCircle].transform.localScale = Vector3.one;
			miSelectedCircleArray [miLastSelectedCircle] = iBallNo;
	
		} else if (iUsedCircleCount == 1) {
			
			// Set Empty Circle
			for (int i = 0; i < 3; i++) {
				// Takes the lowest-index free circle.
				if (miSelectedCircleArray [i] == -1) {
					miLastSelectedCircle = i;
					break;
				}
			}
			mgoSelectedCircleArray [miLastSelectedCircle].GetComponent<SpriteRenderer> ().enabled = true;
			mgoSelectedCircleArray [miLastSelectedCircle].transform.position = _goBallArray [iBallNo].transform.position;
			mgoSelectedCircleArray [miLastSelectedCircle].transform.parent = _goBallArray [iBallNo].transform;
			mgoSelectedCircleArray [miLastSelectedCircle].transform.localScale = Vector3.one;
			miSelectedCircleArray [miLastSelectedCircle] = iBallNo;

			// Points miLastSelectedCircle at the highest-index circle that is still free, ready
			// for the next selection.
			for (int i = 0; i < 3; i++) {
				if (miSelectedCircleArray [i] == -1) {
					miLastSelectedCircle = i;
				}
			}
		} else if (iUsedCircleCount == 0) {
			
			// No circle is in use, so circle 0 is used and circle 1 is marked as the next.
			// Example: click ball 4 gives {4,-1,-1} with last 1.
			miLastSelectedCircle = 0;
			mgoSelectedCircleArray [miLastSelectedCircle].GetComponent<SpriteRenderer> ().enabled = true;
			mgoSelectedCircleArray [miLastSelectedCircle].transform.position = _goBallArray [iBallNo].transform.position;
			mgoSelectedCircleArray [miLastSelectedCircle].transform.parent = _goBallArray [iBallNo].transform;
			mgoSelectedCircleArray [miLastSelectedCircle].transform.localScale = Vector3.one;
			miSelectedCircleArray [miLastSelectedCircle] = iBallNo;
			miLastSelectedCircle = 1;
		}
	}

	/// <summary>
	/// Hides the first child of the player 2 button in every mode except PassAndPlay.
	/// </summary>
	private void SetPlayers()
	{
		if (miModeNo != (int)eGameMode.PassAndPlay){
			_goPlayer2Btn.transform.GetChild (0).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Button clicked.
	/// </summary>
	/// <param name="strButtonName">String button name.</param>
	public override void ButtonClickedName(string strButtonName)
	{
        // Stays false until OnEntryAnimCompleted, so clicks during the entry animation are
        // dropped.
        if (!mbAcceptClick)
            return;

        Debug.Log ("===Button Clicked Name == " + strButtonName);

        // Play has no action here.
        if(strButtonName == "PlayBtn")
		{
		}

		else if(strButtonName == "BackBtn")
		{
			MenuScreenManager MenuScreenMngr = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			MenuScreenMngr.LoadScreen("MainMenu");
		}

		else if(strButtonName == "BallBtn1")
		{
			// The first three balls are never checked for a lock.
			SetSelectedCircle (0);
		}

		else if(strButtonName == "BallBtn2")
		{
			SetSelectedCircle (1);
		}

		else if(strButtonName == "BallBtn3")
		{
			SetSelectedCircle (2);
		}	

		else if(strButtonName == "BallBtn4")
		{
			// Balls four to nine are selected only when unlocked. Clicking a locked one unlocks it
			// without selecting it, so a second click is needed to select.
			if (PlayerPrefs.GetInt (Common.BallLocked + 3) != 1) {
				SetSelectedCircle (3);
			} else {
				OnBuy (3);
			}
		}

		else if(strButtonName == "BallBtn5")
		{
			if (PlayerPrefs.GetInt (Common.BallLocked + 4) != 1) {
				SetSelectedCircle (4);
			} else {
				OnBuy (4);
			}
		}

		else if(strButtonName == "BallBtn6")
		{
			if (PlayerPrefs.GetInt (Common.BallLocked + 5) != 1) {
				SetSelectedCircle (5);
			} else {
				OnBuy (5);
			}		
		}

		else if(strButtonName == "BallBtn7")
		{
			if (PlayerPrefs.GetInt (Common.BallLocked + 6) != 1) {
				SetSelectedCircle (6);
			} else {
				OnBuy (6);
			}	
		}

		else if(strButtonName == "BallBtn8")
		{
			if (PlayerPrefs.GetInt (Common.BallLocked + 7) != 1) {
				SetSelectedCircle (7);
			} else {
				OnBuy (7);
			}	
		}

		else if(strButtonName == "BallBtn9")
		{
			if (PlayerPrefs.GetInt (Common.BallLocked + 8) != 1) {
				SetSelectedCircle (8);
			} else {
				OnBuy (8);
			}	
		}

	}

	/// <summary>
	/// Sets the title.
	/// </summary>
	private void SetTitle()
	{
		// A mode number that matches no case leaves the title text unchanged.
		switch (miModeNo) {
		case (int)eGameMode.Practice:
			_goTitleTxt.GetComponent<TextMesh>().text = "PRACTICE";
			break;
		case (int)eGameMode.QuickStrike :
			_goTitleTxt.GetComponent<TextMesh>().text = "QUICK STRIKE";
			break;
		case (int)eGameMode.PassAndPlay :
			_goTitleTxt.GetComponent<TextMesh>().text = "PASS N PLAY";
			break;
		case (int)eGameMode.TrickShot :
			_goTitleTxt.GetComponent<TextMesh>().text = "TRICK SHOT";
			break;
		}
	}

	/// <summary>
	/// Buy Ball
	/// </summary>
	/// <param name="iBallNo">Ball No.</param>
	private void OnBuy(int iBallNo)
	{
		// Records the ball for OnBuySucceed, which runs at once.
		miBuyBallNo = iBallNo;
		OnBuySucceed();
	}

	/// <summary>
	/// On Buy Succeed
	/// </summary>
	private void OnBuySucceed()
	{
		// Writing 0 clears the lock flag. All overlays are then destroyed and rebuilt from
		// PlayerPrefs rather than removing only one.
		PlayerPrefs.SetInt (Common.BallLocked + miBuyBallNo, 0);
		DestroyAllBallLock ();
		InitializeBallLock ();
	}

	/// <summary>
	/// Destroys the lock.
	/// </summary>
	private void DestroyAllBallLock()
	{
		foreach(GameObject go in mlsLockList)
		{
			Destroy (go);
		}
		mlsLockList.Clear ();
	}

	/// <summary>
	/// Sets the balls.
	/// </summary>
	private void SetBalls()
	{
		// Assumes nine slots and nine textures, with ball i getting texture i.
		for (int i = 0; i < 9; i++) {
			// Clone Ball
			GameObject goBall = Instantiate (_goBall);
			goBall.transform.position = _goBallArray [i].transform.position;

			// Set Ball Image
			goBall.GetComponent<MeshRenderer> ().material.mainTexture = _goTexArray [i];

			// Parented so the clone follows its slot.
			goBall.transform.parent = _goBallArray [i].transform;
		}	
	}

    /// <summary>
    /// Flags when entry animation is complete
    /// </summary>
    public override void OnEntryAnimCompleted()
    {
        // Opens the click gate checked in ButtonClickedName.
        mbAcceptClick = true;
    }

    public override void OnExitAnimCompleted()
    {
        base.OnExitAnimCompleted();
    }
}
