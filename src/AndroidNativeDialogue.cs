using System;
using UnityEngine;

/// <summary>
/// Settings for one two-button alert. A null action makes that button only close the dialog.
/// </summary>
public class AndroidNativeDialogueData
{
	public System.Action _PositiveResponse;

	public System.Action _NegativeResponse;

	public string _Title = string.Empty;

	public string _Message = string.Empty;

	public string _ButtonNegative = "Cancel";

	public string _ButtonPositive = "Ok";
}

public class AndroidNativeShareData
{
	public string _Title = string.Empty;

	public string _Message = string.Empty;
}

public class AndroidNativeDialogue
{
	/// <summary>
	/// Implements the Java OnClickListener interface. onClick must keep this exact name and
	/// parameter shape, or button presses are not routed here.
	/// </summary>
	private class PositiveButtonListner : AndroidJavaProxy
	{
		private System.Action mAction;

		public PositiveButtonListner(System.Action tAction)
			: base("android.content.DialogInterface$OnClickListener")
		{
			this.mAction = tAction;
		}

		public void onClick(AndroidJavaObject obj, int value)
		{
			if (this.mAction != null)
			{
				this.mAction();
			}
		}
	}

	private class NegativeButtonListner : AndroidJavaProxy
	{
		private System.Action mAction;

		public NegativeButtonListner(System.Action tAction)
			: base("android.content.DialogInterface$OnClickListener")
		{
			this.mAction = tAction;
		}

		public void onClick(AndroidJavaObject obj, int value)
		{
			if (this.mAction != null)
			{
				this.mAction();
			}
		}
	}

	public static void CreateNewDialogue(AndroidNativeDialogueData pdata)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		// Android views may only be built and shown on the activity's UI thread, not on the Unity
		// thread that calls this.
		androidJavaObject.Call("runOnUiThread", new object[1]
		{
			new AndroidJavaRunnable(delegate
			{
				AndroidJavaObject androidJavaObject2 = new AndroidJavaObject("android/app/AlertDialog$Builder", new object[1]
				{
					androidJavaObject
				});
				androidJavaObject2.Call<AndroidJavaObject>("setTitle", new object[1]
				{
					pdata._Title
				});
				androidJavaObject2.Call<AndroidJavaObject>("setMessage", new object[1]
				{
					pdata._Message
				});
				// Back or an outside tap closes the dialog without calling either listener, so
				// neither action runs.
				androidJavaObject2.Call<AndroidJavaObject>("setCancelable", new object[1]
				{
					true
				});
				androidJavaObject2.Call<AndroidJavaObject>("setPositiveButton", new object[2]
				{
					pdata._ButtonPositive,
					new PositiveButtonListner((System.Action)pdata._PositiveResponse)
				});
				androidJavaObject2.Call<AndroidJavaObject>("setNegativeButton", new object[2]
				{
					pdata._ButtonNegative,
					new NegativeButtonListner((System.Action)pdata._NegativeResponse)
				});
				AndroidJavaObject androidJavaObject3 = androidJavaObject2.Call<AndroidJavaObject>("create", new object[0]);
				androidJavaObject3.Call("show");
			})
		});
	}

	/// <summary>
	/// Sends plain text with ACTION_SEND. The title goes in as the subject extra and the message as
	/// the body text.
	/// </summary>
	public static void CreateNewShare(AndroidNativeShareData pdata)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject androidJavaObject = new AndroidJavaObject("android.content.Intent");
		androidJavaObject.Call<AndroidJavaObject>("setAction", new object[1]
		{
			androidJavaClass.GetStatic<string>("ACTION_SEND")
		});
		androidJavaObject.Call<AndroidJavaObject>("setType", new object[1]
		{
			"text/plain"
		});
		androidJavaObject.Call<AndroidJavaObject>("putExtra", new object[2]
		{
			androidJavaClass.GetStatic<string>("EXTRA_SUBJECT"),
			pdata._Title
		});
		androidJavaObject.Call<AndroidJavaObject>("putExtra", new object[2]
		{
			androidJavaClass.GetStatic<string>("EXTRA_TEXT"),
			pdata._Message
		});
		AndroidJavaClass androidJavaClass2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject androidJavaObject2 = androidJavaClass2.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaObject2.Call("startActivity", androidJavaObject);
	}
}
