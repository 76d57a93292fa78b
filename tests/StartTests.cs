using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashSpinsThenLoadsTheMainMenuWithFirstRunDefaults()
	{
		World.Reset();
		UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
		World.Wait(0.5f);
		Transform logo = GameObject.Find("Logo").transform;
		Assert.Equal(0f, logo.localEulerAngles.y, 2);
		Assert.Contains(Common.SFX_Loading1, AudioSource.Played);
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("LoadAd", BannerView.Log);

		World.Wait(2f);
		Assert.NotEqual(0f, logo.localEulerAngles.y, 0);
		World.Wait(1.6f);
		Assert.Equal(0f, logo.localEulerAngles.y % 360f, 1);
		Assert.Contains(Common.SFX_Loading2, AudioSource.Played);

		World.Wait(3f);
		Assert.NotNull(World.Screen<MainMenu>("MainMenu"));
		Assert.NotNull(MenuScreenManagerHandler.Instance.GetMenuScreenManager("DisplayScreen").GetActiveMenuItemManager("DisplayLogo"));
		Assert.Contains(Common.Music_MainMenu, AudioSource.Played);
		Assert.Equal(0, PlayerPrefs.GetInt(Common.BallLocked + 2));
		Assert.Equal(1, PlayerPrefs.GetInt(Common.BallLocked + 3));
		Assert.Equal(3, PlayerPrefs.GetInt(Common.UnlockedLevelNumber));
		Assert.Equal(10, Register._GamePlayHandler._PinSetterHandler.GetPinSetter(0).GetUnFallenPins().Count);
		Assert.Equal(10, Register._GamePlayHandler._PinSetterHandler.GetPinSetter(1).GetUnFallenPins().Count);

		Vector3 camera = Camera.main.transform.position;
		Transform hand = GameObject.Find("Hand").transform;
		float handScale = hand.localScale.x;
		World.Wait(0.5f);
		Assert.NotEqual(camera, Camera.main.transform.position);
		Assert.NotEqual(handScale, hand.localScale.x);
		// A sequence of several steps starts where its first step starts.
		Register._GamePlayHandler._CameraAnimator.SetCameraToStartOfSequence(Camera.main, "Demo");
		Assert.Equal(new Vector3(-1, 2, -4), Camera.main.transform.localPosition);

		// The defaults are written once: a later start keeps what the player has unlocked.
		PlayerPrefs.SetInt(Common.UnlockedLevelNumber, 7);
		UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
		World.Wait(2f);
		Assert.Equal(7, PlayerPrefs.GetInt(Common.UnlockedLevelNumber));

		// A screen manager that wakes under a name still in use takes it over, and the older one
		// leaving afterwards does not unregister it.
		MenuScreenManager older = World.Main;
		MenuScreenManager newer = new GameObject("NewerMain").AddComponent<MenuScreenManager>();
		Object.Destroy(older.gameObject);
		World.Wait(World.Frame);
		Assert.Same(newer, World.Main);
	}
}
