/*
 * Shows native Android UI from Unity through the Java bridge: a two-button alert dialog, and a
 * plain-text send intent. Callers fill a data object with text and optional C# callbacks.
 * CreateNewDialogue builds the AlertDialog on the activity's UI thread and wraps each callback in
 * a Java OnClickListener proxy. CreateNewShare builds an ACTION_SEND intent and starts it from the
 * current activity.
 */
using System;
using UnityEngine;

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
	/// Java invokes onClick on this proxy when the positive button is pressed, and it runs the
	/// stored action if one was given; NegativeButtonListner below works the same way.
	/// </summary>
	private class PositiveButtonListner : AndroidJavaProxy
	{
		private System.Action mAction;

		public PositiveButtonListner(System.Action tAction)
			: base("android.content.DialogInterface$OnClickListener")
		{
			this.mAction = tAction;
		}

		/// <summary>
		/// The name and parameters must match DialogInterface.OnClickListener.onClick, because the
		/// proxy is dispatched by method name; dialog and which are ignored.
		/// </summary>
		public void onClick(AndroidJavaObject dialog, int which)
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

		public void onClick(AndroidJavaObject dialog, int which)
		{
			if (this.mAction != null)
			{
				this.mAction();
			}
		}
	}

	public static void CreateNewDialogue(AndroidNativeDialogueData pdata)
	{
		AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		// Android dialogs must be created and shown on the UI thread, which is not the thread
		// Unity scripts run on, so the building is posted through runOnUiThread.
		currentActivity.Call("runOnUiThread",
			new AndroidJavaRunnable(delegate
			{
				AndroidJavaObject dialogBuilder = new AndroidJavaObject("android/app/AlertDialog$Builder", currentActivity);
				dialogBuilder.Call<AndroidJavaObject>("setTitle", pdata._Title);
				dialogBuilder.Call<AndroidJavaObject>("setMessage", pdata._Message);
				// A cancelable dialog can be dismissed with back or an outside tap, and then
				// neither action runs.
				dialogBuilder.Call<AndroidJavaObject>("setCancelable", true);
				dialogBuilder.Call<AndroidJavaObject>("setPositiveButton", pdata._ButtonPositive, new PositiveButtonListner(pdata._PositiveResponse));
				dialogBuilder.Call<AndroidJavaObject>("setNegativeButton", pdata._ButtonNegative, new NegativeButtonListner(pdata._NegativeResponse));
				// Each setter returns the builder, so its results are ignored; create must come
				// after all setters.
				AndroidJavaObject dialog = dialogBuilder.Call<AndroidJavaObject>("create");
				dialog.Call("show");
			}));
	}

	public static void CreateNewShare(AndroidNativeShareData pdata)
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
		// The action and extra keys are read from the Intent class statics rather than written out
		// as strings.
		intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intent.Call<AndroidJavaObject>("setType", "text/plain");
		intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), pdata._Title);
		intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), pdata._Message);
		AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intent);
	}
}
