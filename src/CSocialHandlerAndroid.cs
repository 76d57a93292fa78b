using UnityEngine;

public class CSocialHandlerAndroid : CSocialHandler
{
	private static int MinRateWaitCount = 5;

	private static int RateWaitIncrement = 10;

	public override void Initialize()
	{
		GooglePlayGames.PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	/// <summary>
	/// Shows the rate dialog on every MaxRateWaitCount-th call until the player accepts. With the
	/// default of 5 it prompts on call 5; after "Later" the limit becomes 15, then 25.
	/// </summary>
	public override void CheckRatePopUp()
	{
		bool flag = PlayerPrefs.GetInt(Common.RateGameCompleted, 0) == 1;
		if (!flag)
		{
			int num = PlayerPrefs.GetInt(Common.MaxRateWaitCount, MinRateWaitCount);
			int num2 = PlayerPrefs.GetInt(Common.RateWaitCount, 0);
			num2++;
			PlayerPrefs.SetInt(Common.RateWaitCount, num2);
			if (num2 >= num)
			{
				// Reset before showing, so a dialog closed without a button waits a full round at
				// the unchanged limit.
				PlayerPrefs.SetInt(Common.RateWaitCount, 0);
				AndroidNativeDialogueData androidNativeDialogueData = new AndroidNativeDialogueData();
				androidNativeDialogueData._Title = Common.RateGameTitle;
				androidNativeDialogueData._Message = Common.RateGameMessage;
				androidNativeDialogueData._ButtonPositive = "Rate Now";
				androidNativeDialogueData._ButtonNegative = "Later";
				androidNativeDialogueData._PositiveResponse = OnRateButtonClicked;
				androidNativeDialogueData._NegativeResponse = OnRateButtonCancelled;
				AndroidNativeDialogue.CreateNewDialogue(androidNativeDialogueData);
			}
		}
	}

	private void OnRateButtonClicked()
	{
		// Once set, CheckRatePopUp never prompts again.
		PlayerPrefs.SetInt(Common.RateGameCompleted, 1);
		Application.OpenURL(Common.RateGameLink);
	}

	private void OnRateButtonCancelled()
	{
		int @int = PlayerPrefs.GetInt(Common.MaxRateWaitCount, MinRateWaitCount);
		PlayerPrefs.SetInt(Common.MaxRateWaitCount, @int + RateWaitIncrement);
		PlayerPrefs.SetInt(Common.RateWaitCount, 0);
	}

	public override void DoShare()
	{
		// Sharing restarts the rate countdown.
		PlayerPrefs.SetInt(Common.RateWaitCount, 0);
		AndroidNativeShareData androidNativeShareData = new AndroidNativeShareData();
		androidNativeShareData._Title = Common.ShareGameTitle;
		androidNativeShareData._Message = Common.ShareGameMessage;
		AndroidNativeDialogue.CreateNewShare(androidNativeShareData);
	}
}
