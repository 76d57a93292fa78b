/*
 * The sound, ads and sign-in services are driven directly, with a scene loaded only where menu
 * buttons are tapped, and each test checks what the mocked audio sources, ad objects and social
 * layer recorded, along with the saved preferences.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	[Fact]
	public void PlayListFeedsPlayersThatLoopMusicOverlapEffectsAndKeepTheirSettings()
	{
		World.Reset();
		PlayerPrefs.SetFloat("BGVolume", 0.5f);
		PlayerPrefs.SetInt("BGVolumeMute", 1);
		// A saved effects mute of 2 leaves the effects unmuted, as the checks below show; only the
		// music's 1 mutes.
		PlayerPrefs.SetInt("SFXVolumeMute", 2);
		UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
		World.Wait(2f);
		CPlayer music = CSoundManager.Instance.MusicPlayer;
		CPlayer sfx = CSoundManager.Instance.SFXPlayer;
		AudioSource musicSource = GameObject.Find("MusicPlayer").GetComponent<AudioSource>();
		AudioSource sfxSource = GameObject.Find("SFXPlayer").GetComponent<AudioSource>();
		Assert.Null(GameObject.Find("PlayList"));
		Assert.True(music.Mute && musicSource.mute);
		Assert.Equal(0.5f, musicSource.volume);
		Assert.False(sfx.Mute || sfxSource.mute);
		Assert.Equal(1f, sfxSource.volume);
		Assert.True(musicSource.isPlaying && musicSource.loop);
		// The main-menu music starts once on scene load and loops.
		Assert.Equal(new[] { Common.Music_MainMenu }, AudioSource.Played.FindAll(n => n == Common.Music_MainMenu));

		AudioSource.Played.Clear();
		// Asking again for the music already playing records nothing; only the switch to the crowd
		// music shows up in the played list below.
		music.Play(Common.Music_MainMenu, 1);
		music.Play(Common.Music_Crowd, 1);
		sfx.Play(Common.SFX_DefaultClick);
		sfx.Play(Common.SFX_DefaultClick);
		sfx.Play("NoSuchClip");
		Assert.Equal(new[] { Common.Music_Crowd, Common.SFX_DefaultClick, Common.SFX_DefaultClick }, AudioSource.Played);
		// Effects are recorded as played while the effects source itself reports not playing.
		Assert.False(sfxSource.isPlaying);
		// The unknown name was loaded from the data folder under that name, so it plays next time.
		sfx.Play("NoSuchClip");
		Assert.Equal("NoSuchClip", AudioSource.Played[AudioSource.Played.Count - 1]);

		// The main menu's sound toggle sets both players, saved under their own names.
		World.Tap("Button_MusicToggle");
		Assert.False(musicSource.mute || sfxSource.mute);
		Assert.Equal(0, PlayerPrefs.GetInt("BGVolumeMute"));
		World.Tap("Button_MusicToggle");
		Assert.True(musicSource.mute && sfxSource.mute);
		Assert.Equal(1, PlayerPrefs.GetInt("SFXVolumeMute"));
		// Setting the volume saves it under the effects key at once, leaving the music's saved
		// volume untouched.
		sfx.Volume = 0.25f;
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("SFXVolume"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("BGVolume"));

		CSoundManager.Instance.Pitch = 0.8f;
		Assert.Equal(0.8f, musicSource.pitch);
		Assert.Equal(0.8f, sfxSource.pitch);
		CSoundManager.Instance.OnPause();
		Assert.False(musicSource.isPlaying);
		CSoundManager.Instance.OnResume();
		Assert.True(musicSource.isPlaying);
		// Pausing before stopping keeps the stop from being undone by a later resume.
		CSoundManager.Instance.OnPause();
		CSoundManager.Instance.OnStop();
		Assert.False(musicSource.isPlaying);
		// Stopped while paused, the same music starts again when asked for.
		music.Play(Common.Music_Crowd, 1);
		Assert.True(musicSource.isPlaying);

		// A play list that clears first leaves only its own clips.
		CPlayList list = new GameObject("NextList").AddComponent<CPlayList>();
		list._ClearPrevious = true;
		list._MusicList = new[] { new AudioClip("Other") };
		list._SFXList = new AudioClip[0];
		// One frame lets the new list take effect; after it, the crowd music and the click no
		// longer play.
		World.Wait(World.Frame);
		AudioSource.Played.Clear();
		music.Play(Common.Music_Crowd, 1);
		sfx.Play(Common.SFX_DefaultClick);
		music.Play("Other", 1);
		Assert.Equal(new[] { "Other" }, AudioSource.Played);
		Assert.Null(GameObject.Find("NextList"));
	}

	[Fact]
	public void AdsShowOnlyAfterInitializeWhenAllowedAndByWeight()
	{
		World.Reset();
		CAdmobHelper ads = CAdmobHelper.Instance;
		int first = -1, reward = -1;
		// Before Initialize, banner, interstitial and rewarded calls all do nothing.
		ads.BannerAdsSetHidden(true);
		ads.ShowInterstitialAds(10);
		ads.ShowRewardedAd(r => first = r);
		Assert.Empty(BannerView.Log);
		Assert.Equal(0, InterstitialAd.Shown + RewardBasedVideoAd.Shown);

		ads.Initialize();
		ads.BannerAdsSetHidden(false);
		ads.BannerAdsSetHidden(true);
		ads.BannerAdsSetHidden(true);
		ads.BannerAdsSetHidden(false);
		// The first unhide loads the banner, and the repeated hide is not logged.
		Assert.Equal(new[] { "LoadAd", "Hide", "Show" }, BannerView.Log);

		ads.ShowInterstitialAds(3);
		// Weights add up: 3 and 1 give 4, short of 5, so nothing shows until the next 1 brings the
		// count to 5.
		ads.ShowInterstitialAds(1);
		Assert.Equal(0, InterstitialAd.Shown);
		ads.ShowInterstitialAds(1);
		Assert.Equal(1, InterstitialAd.Shown);
		// Right after a showing the ad is not loaded: the count waits at 5 for the next request.
		ads.ShowInterstitialAds(5);
		Assert.Equal(1, InterstitialAd.Shown);
		ads.ShowInterstitialAds(1);
		Assert.Equal(2, InterstitialAd.Shown);
		// The count starts again: a loaded ad waits for the weights to reach 5 anew.
		ads.ShowInterstitialAds(1);
		ads.ShowInterstitialAds(1);
		Assert.Equal(2, InterstitialAd.Shown);

		ads.ShowRewardedAd(r => first = r);
		Assert.Equal(1, RewardBasedVideoAd.Shown);
		ads.ShowRewardedAd(r => reward = r);
		RewardBasedVideoAd.Instance.GiveReward("coins", 2.7);
		// The reward amount of 2.7 reaches the callback as 2, and only the latest callback gets
		// it.
		Assert.Equal(2, reward);
		Assert.Equal(-1, first);

		// Passing false hides the banner without saving anything, and interstitials still show.
		ads.RemoveAds(false);
		Assert.Equal("Hide", BannerView.Log[BannerView.Log.Count - 1]);
		ads.BannerAdsSetHidden(false);
		Assert.Equal("Show", BannerView.Log[BannerView.Log.Count - 1]);
		Assert.False(PlayerPrefs.HasKey(Common.ShouldShowAds));
		ads.ShowInterstitialAds(10);
		Assert.Equal(3, InterstitialAd.Shown);
		// Passing true destroys the banner and saves 0, after which interstitials stop.
		ads.RemoveAds(true);
		Assert.Equal("Destroy", BannerView.Log[BannerView.Log.Count - 1]);
		Assert.Equal(0, PlayerPrefs.GetInt(Common.ShouldShowAds, 1));
		ads.ShowInterstitialAds(10);
		Assert.Equal(3, InterstitialAd.Shown);

		// Saved "no ads" holds from the next start on.
		World.Reset();
		PlayerPrefs.SetInt(Common.ShouldShowAds, 0);
		CAdmobHelper.Instance.Initialize();
		CAdmobHelper.Instance.BannerAdsSetHidden(true);
		CAdmobHelper.Instance.ShowInterstitialAds(10);
		CAdmobHelper.Instance.ShowRewardedAd(r => reward = r);
		Assert.Empty(BannerView.Log);
		Assert.Equal(0, InterstitialAd.Shown + RewardBasedVideoAd.Shown);
	}

	[Fact]
	public void ReportsWaitForSignInAndTheBoardsStartIt()
	{
		World.Reset();
		// Reports made before sign-in are dropped rather than held.
		CSocialHandler.Instance.ReportScore(120, CSocialHandler.LEADERBOARD_1, null);
		CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_33, 100f, null);
		Assert.Empty(Social.ReportedScores);
		Assert.Empty(Social.ReportedProgress);
		// The first request for the achievements board signs in but shows no board; the second
		// shows it.
		CSocialHandler.Instance.ShowAchievementsUI();
		Assert.True(Social.localUser.authenticated);
		Assert.Empty(Social.ShownUI);
		CSocialHandler.Instance.ShowAchievementsUI();
		CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_33, 100f, null);
		Assert.Equal(new[] { "Achievements" }, Social.ShownUI);
		Assert.Equal(new[] { (CSocialHandler.ACHIEVEMENT_33, 100.0) }, Social.ReportedProgress);

		World.StartGameScene();
		// The leaderboard button follows the same two-tap pattern: sign in first, then show.
		World.Tap("Button_LeaderBoard");
		Assert.True(Social.localUser.authenticated);
		Assert.Empty(Social.ShownUI);
		World.Tap("Button_LeaderBoard");
		Assert.Equal(new[] { "Leaderboard" }, Social.ShownUI);

		// The splash's Initialize signs in.
		World.Reset();
		CSocialHandler.Instance.Initialize();
		CSocialHandler.Instance.ReportScore(120, CSocialHandler.LEADERBOARD_1, null);
		Assert.Equal(new[] { (CSocialHandler.LEADERBOARD_1, 120L) }, Social.ReportedScores);
	}
}
