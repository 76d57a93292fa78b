/*
 * Android handler that activates Google Play Games before sign-in, paces a native rate dialog with
 * counters kept in PlayerPrefs, and shares text through the native send intent.
 */
using UnityEngine;

public class CSocialHandlerAndroid : CSocialHandler
{
	/// <summary>
	/// Calls to CheckRatePopUp needed before the first prompt; RateWaitIncrement is added to that
	/// threshold each time the user picks Later.
	/// </summary>
	private static int MinRateWaitCount = 5;

	private static int RateWaitIncrement = 10;

	public override void Initialize()
	{
		GooglePlayGames.PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	public override void CheckRatePopUp()
	{
		if (PlayerPrefs.GetInt(Common.RateGameCompleted, 0) != 1)
		{
			int maxWaitCount = PlayerPrefs.GetInt(Common.MaxRateWaitCount, MinRateWaitCount);
			int waitCount = PlayerPrefs.GetInt(Common.RateWaitCount, 0);
			waitCount++;
			PlayerPrefs.SetInt(Common.RateWaitCount, waitCount);
			// With defaults, the 5th call shows the dialog and resets the count; Later raises the
			// threshold to 15, and Rate Now sets the completed flag, which stops all further
			// prompts.
			if (waitCount >= maxWaitCount)
			{
				PlayerPrefs.SetInt(Common.RateWaitCount, 0);
				AndroidNativeDialogueData dialogueData = new AndroidNativeDialogueData();
				dialogueData._Title = Common.RateGameTitle;
				dialogueData._Message = Common.RateGameMessage;
				dialogueData._ButtonPositive = "Rate Now";
				dialogueData._ButtonNegative = "Later";
				dialogueData._PositiveResponse = OnRateButtonClicked;
				dialogueData._NegativeResponse = OnRateButtonCancelled;
				AndroidNativeDialogue.CreateNewDialogue(dialogueData);
			}
		}
	}

	private void OnRateButtonClicked()
	{
		PlayerPrefs.SetInt(Common.RateGameCompleted, 1);
		Application.OpenURL(Common.RateGameLink);
	}

	private void OnRateButtonCancelled()
	{
		int maxWaitCount = PlayerPrefs.GetInt(Common.MaxRateWaitCount, MinRateWaitCount);
		PlayerPrefs.SetInt(Common.MaxRateWaitCount, maxWaitCount + RateWaitIncrement);
		PlayerPrefs.SetInt(Common.RateWaitCount, 0);
	}

	public override void DoShare()
	{
		// Sharing resets the wait count, which pushes the next rate prompt back.
		PlayerPrefs.SetInt(Common.RateWaitCount, 0);
		AndroidNativeShareData shareData = new AndroidNativeShareData();
		shareData._Title = Common.ShareGameTitle;
		shareData._Message = Common.ShareGameMessage;
		AndroidNativeDialogue.CreateNewShare(shareData);
	}
}
