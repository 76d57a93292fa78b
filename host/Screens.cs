/*
 * Builds the screen prefabs: MainScreens returns the 21 for the "Main" manager, DisplayScreens the
 * two for "DisplayScreen", and LoadingScreen the one for the Loading scene. Each builder starts
 * with Screen<T>, which creates a prefab named after the screen, adds the screen script and hands
 * back the root and a fresh Build.Grid. Items are then added at successive grid slots and stored
 * in the script's fields. HudParts, CardParts and CheeringParts build groups that several screens
 * share, writing straight into those fields through out parameters. Names matter:
 * Program.DescribeScreen reports screens only from its own name list, and Program.Tap finds
 * objects with GameObject.Find.
 */
using UnityEngine;

/// <summary>
/// The screen prefabs that the menu screen managers load by name. Each holds what its script looks
/// up or is wired to, with its buttons named as the script names them; art is blank.
/// </summary>
public static class Screens
{
	/// <summary>
	/// Each prefab name must be in Program.ScreenNames for Program.DescribeScreen to report it; all
	/// 21 here are.
	/// </summary>
	public static GameObject[] MainScreens()
	{
		return new GameObject[]
		{
			MainMenu(), BallSelectQuickStrike(), BallSelectPassAndPlay(), TrickShotLevelSelection(), Credits(),
			HUDQuickStrike(), HUDPractice(), HUDPassAndPlay(), HUDTrickShot(), HUDCheering(),
			PauseQuickStrike(), PausePractice(), PausePassAndPlay(), PauseTrickShot(),
			GameOverQuickStrike(), GameOverPassAndPlay(), GameplayHUD(), PauseScreen(),
			BallSelect(), BallSelectPractice(), BallSelection(),
		};
	}

	public static GameObject[] DisplayScreens()
	{
		return new GameObject[] { DisplayLogo(), DisplayCheering() };
	}

	/// <summary>
	/// A new Grid per screen, so every screen's slots start again at index 0, (-7.5, 4, 0). The
	/// grid has 7 columns 2.5 apart, from x -7.5 to 7.5, and rows 1.25 apart going down. With 2 by
	/// 1 colliders that leaves 0.5 between columns and 0.25 between rows. Worked: slot 7 is column
	/// 0, row 1, at (-7.5, 2.75).
	/// </summary>
	static T Screen<T>(string name, out Transform root, out Build.Grid grid) where T : MenuItemManager
	{
		GameObject prefab = Engine.CreatePrefab(name);
		root = prefab.transform;
		grid = new Build.Grid();
		return prefab.AddComponent<T>();
	}

	/// <summary>
	/// Buttons take grid slots in the order of names. None of them is stored on the screen script.
	/// </summary>
	static void Buttons(Transform root, Build.Grid grid, params string[] names)
	{
		foreach (string name in names)
			Build.Button(name, root, grid.Next());
	}

	/// <summary>
	/// Each call makes a separate prefab named "PreviewBall", at scale 1.5 with a BallRotation, so
	/// every screen that needs a preview ball gets its own.
	/// </summary>
	static GameObject PreviewBall()
	{
		GameObject prefab = Engine.CreatePrefab("PreviewBall");
		prefab.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<BallRotation>();
		return prefab;
	}

	/// <summary>A button with a text on it, as the action and level buttons have.</summary>
	static MenuItemButton TextButton(string name, Transform root, Vector3 position, string text)
	{
		// The overlay text is a child at local z -0.01, named after the button plus "Text", and is
		// stored in the button's _OverlayText.
		MenuItemButton button = Build.Button(name, root, position);
		button._OverlayText = Build.Text(name + "Text", button.transform, new Vector3(0, 0, -0.01f), text);
		return button;
	}

	public static GameObject LoadingScreen()
	{
		Transform root; Build.Grid grid;
		LoadingScreen screen = Screen<LoadingScreen>("LoadingScreen", out root, out grid);
		// _Logo is the item's transform. The Studio item takes the next slot but is not stored.
		screen._Logo = Build.Item<MenuItem>("Logo", root, grid.Next()).transform;
		Build.Item<MenuItem>("Studio", root, grid.Next());
		return root.gameObject;
	}

	static GameObject MainMenu()
	{
		Transform root; Build.Grid grid;
		MainMenu screen = Screen<MainMenu>("MainMenu", out root, out grid);
		// The eight mode and link buttons take slots 0 to 7. RemoveAds then lands at slot 8, (-5,
		// 2.75), and the music toggle at slot 9, (-2.5, 2.75).
		Buttons(root, grid, "Button_QuickStrike", "Button_Practice", "Button_PassNPlay", "Button_TrickShot",
			"Button_Share", "Button_LeaderBoard", "Button_MoreGames", "Button_Credits");
		screen._RemoveAds = Build.Button("Button_RemoveAds", root, grid.Next());
		screen._MusicToggle = Build.Toggle("Button_MusicToggle", root, grid.Next());
		// Hand sits off the grid at (-7.5, 2.5) and 0.1 in front. It is a plain sprite with no
		// MenuItem, so Program.DescribeScreen never lists it as a button.
		screen._Hand = Build.SpriteObj("Hand", root, new Vector3(-7.5f, 2.5f, -0.1f)).gameObject;
		return root.gameObject;
	}

	static GameObject BallSelectQuickStrike()
	{
		Transform root; Build.Grid grid;
		BallSelectQuickStrike screen = Screen<BallSelectQuickStrike>("BallSelectQuickStrike", out root, out grid);
		screen._BallPrefab = PreviewBall();
		// Label builds its TextMesh on the item's own object, so GetComponent finds the title text
		// rather than its shadow child.
		screen._TitleTxt = Build.Label("Title", root, grid.Next(), "QUICK STRIKE").GetComponent<TextMesh>();
		screen._BallWeightTxt = Build.Label("BallText", root, grid.Next(), string.Empty);
		screen._PlayBtn = Build.Button("Button_Play", root, grid.Next());
		screen._UnlockBtn = Build.Button("Button_Unlock", root, grid.Next());
		Buttons(root, grid, "Button_Previous", "Button_Next", "Button_Back");
		// Holder and shadow sit off the grid below the buttons, with the holder at z -1.
		screen._BallHolder = Build.Obj("BallHolder", root, new Vector3(0, -2, -1));
		screen._BallShadow = Build.SpriteObj("BallShadow", root, new Vector3(0, -3, 0)).transform;
		// An empty array, not null.
		screen._SpecialText = new string[0];
		return root.gameObject;
	}

	static GameObject BallSelectPractice()
	{
		Transform root; Build.Grid grid;
		// The same layout as BallSelectQuickStrike without the title, so the ball text, Play,
		// Unlock, the two arrows and Back take slots 0 to 5.
		BallSelectPractice screen = Screen<BallSelectPractice>("BallSelectPractice", out root, out grid);
		screen._BallPrefab = PreviewBall();
		screen._BallWeightTxt = Build.Label("BallText", root, grid.Next(), string.Empty);
		screen._PlayBtn = Build.Button("Button_Play", root, grid.Next());
		screen._UnlockBtn = Build.Button("Button_Unlock", root, grid.Next());
		Buttons(root, grid, "Button_Previous", "Button_Next", "Button_Back");
		screen._BallHolder = Build.Obj("BallHolder", root, new Vector3(0, -2, -1));
		screen._BallShadow = Build.SpriteObj("BallShadow", root, new Vector3(0, -3, 0)).transform;
		screen._SpecialText = new string[0];
		return root.gameObject;
	}

	static GameObject BallSelect()
	{
		Transform root; Build.Grid grid;
		BallSelect screen = Screen<BallSelect>("BallSelect", out root, out grid);
		screen._BallPrefab = PreviewBall();
		screen._BallWeightTxt = Build.Label("BallText", root, grid.Next(), string.Empty);
		// This screen names its buttons UnlockBtn, PlayBtn, PreviousBall, NextBall and BackBtn
		// instead of the Button_ names used by the other ball screens. Only the unlock button is
		// stored.
		screen._UnlockBtn = Build.Button("UnlockBtn", root, grid.Next());
		Buttons(root, grid, "PlayBtn", "PreviousBall", "NextBall", "BackBtn");
		screen._BallHolder = Build.Obj("BallHolder", root, new Vector3(0, -2, -1));
		screen._BallShadow = Build.SpriteObj("BallShadow", root, new Vector3(0, -3, 0)).transform;
		return root.gameObject;
	}

	static GameObject BallSelection()
	{
		Transform root; Build.Grid grid;
		BallSelection screen = Screen<BallSelection>("BallSelection", out root, out grid);
		// The title is stored as its GameObject and starts with empty text.
		screen._goTitleTxt = Build.Label("Title", root, grid.Next(), string.Empty).gameObject;
		Buttons(root, grid, "PlayBtn", "BackBtn");
		// Player2Mark is a sprite child of the player 2 button, at local z -0.01.
		MenuItemButton player2 = Build.Button("Player2Btn", root, grid.Next());
		Build.SpriteObj("Player2Mark", player2.transform, new Vector3(0, 0, -0.01f));
		screen._goPlayer2Btn = player2.gameObject;
		screen._goBallArray = new GameObject[9];
		screen._goTexArray = new Texture[9];
		// Nine ball buttons, BallBtn1 to BallBtn9, take slots 4 to 12 after the title, play, back
		// and player 2. BallBtn9 lands at slot 12, column 5 of row 1, (5, 2.75). Textures load
		// from Common.BallTexturePath plus 0 to 8, one less than the button number, and
		// Resources.Load gives null when nothing is found.
		for (int i = 0; i < 9; i++)
		{
			screen._goBallArray[i] = Build.Button("BallBtn" + (i + 1), root, grid.Next()).gameObject;
			screen._goTexArray[i] = Resources.Load(Common.BallTexturePath + i) as Texture;
		}
		screen._goBall = PreviewBall();
		// SelectedCircle and Lock are separate prefabs with a blank sprite, not children of the
		// screen root.
		screen._goSelectedCircle = Engine.CreatePrefab("SelectedCircle");
		screen._goSelectedCircle.AddComponent<SpriteRenderer>().sprite = Build.Blank;
		screen._goLock = Engine.CreatePrefab("Lock");
		screen._goLock.AddComponent<SpriteRenderer>().sprite = Build.Blank;
		return root.gameObject;
	}

	static GameObject BallSelectPassAndPlay()
	{
		Transform root; Build.Grid grid;
		BallSelectPassAndPlay screen = Screen<BallSelectPassAndPlay>("BallSelectPassAndPlay", out root, out grid);
		screen._BallPrefab = PreviewBall();
		screen._Prev1 = Build.Button("Button_Previous_1", root, grid.Next());
		screen._Next1 = Build.Button("Button_Next_1", root, grid.Next());
		// Each player gets a previous, next and action button in that order, at slots 0 to 2 and 3
		// to 5, with Back at slot 6. Both action buttons show "PLAY".
		MenuItemButton action1 = TextButton("Button_Action_1", root, grid.Next(), "PLAY");
		screen._Prev2 = Build.Button("Button_Previous_2", root, grid.Next());
		screen._Next2 = Build.Button("Button_Next_2", root, grid.Next());
		MenuItemButton action2 = TextButton("Button_Action_2", root, grid.Next(), "PLAY");
		Build.Button("Button_Back", root, grid.Next());
		// Item puts a SpriteRenderer on a button built without text, so this finds the button's
		// own sprite. The action texts are the overlay children from TextButton.
		screen._Action1 = action1.GetComponent<SpriteRenderer>();
		screen._Action2 = action2.GetComponent<SpriteRenderer>();
		screen._ActionText1 = action1._OverlayText;
		screen._ActionText2 = action2._OverlayText;
		// Player 1's holder and shadow sit at x -3, player 2's at x 3.
		screen._BallHolder1 = Build.Obj("BallHolder1", root, new Vector3(-3, -2, -1));
		screen._BallHolder2 = Build.Obj("BallHolder2", root, new Vector3(3, -2, -1));
		screen._BallShadow1 = Build.SpriteObj("BallShadow1", root, new Vector3(-3, -3, 0)).transform;
		screen._BallShadow2 = Build.SpriteObj("BallShadow2", root, new Vector3(3, -3, 0)).transform;
		return root.gameObject;
	}

	static GameObject TrickShotLevelSelection()
	{
		Transform root; Build.Grid grid;
		TrickShotLevelSelection screen = Screen<TrickShotLevelSelection>("TrickShotLevelSelection", out root, out grid);
		// Ten level buttons with empty overlay texts take slots 0 to 9, the three tabs 10 to 12,
		// the arrows 13 and 14, and Back 15. Back is column 1 of row 2, (-5, 1.5).
		screen._LevelButtons = new MenuItemButton[10];
		for (int i = 0; i < 10; i++)
			screen._LevelButtons[i] = TextButton("Button_Level" + (i + 1), root, grid.Next(), string.Empty);
		screen._Tabs = new MenuItemButton[3];
		for (int i = 0; i < 3; i++)
			screen._Tabs[i] = Build.Button("Button_Tab" + (i + 1), root, grid.Next());
		screen._LeftArrow = Build.Button("Button_Left", root, grid.Next());
		screen._RightArrow = Build.Button("Button_Right", root, grid.Next());
		Build.Button("Button_Back", root, grid.Next());
		return root.gameObject;
	}

	static GameObject Credits()
	{
		Transform root; Build.Grid grid;
		Credits screen = Screen<Credits>("Credits", out root, out grid);
		// As on the ball screens, GetComponent gets the label's own TextMesh, not its shadow.
		screen._Title = Build.Label("Title", root, grid.Next(), "CREDITS").GetComponent<TextMesh>();
		Buttons(root, grid, "Button_Visit", "Button_Back");
		// The trophy is its own prefab with only a MeshRenderer.
		screen._TrophyPrefab = Engine.CreatePrefab("Trophy");
		screen._TrophyPrefab.AddComponent<MeshRenderer>();
		screen._BallPrefab = PreviewBall();
		screen._BallHolder = Build.Obj("BallHolder", root, new Vector3(0, -2, -1));
		screen._BallShadow = Build.SpriteObj("BallShadow", root, new Vector3(0, -3, 0)).transform;
		return root.gameObject;
	}

	/// <summary>The parts every gameplay HUD shares; the card and indicator sit on their items.</summary>
	static void HudParts(Transform root, Build.Grid grid, out MenuItemButton pause, out MenuItem pinItem, out PinIndicator indicator,
		out MenuItem tapToSkip, out MenuItem skipIndicator)
	{
		// Pause, the pin indicator item, TapToSkip and Indicator take the next four grid slots, in
		// that order.
		pause = Build.Button("Button_Pause", root, grid.Next());
		// The pin indicator item and the TapToSkip button are built with enterShown false, so
		// their Enter state has scale 0 and only Show gives them scale 1. Pause and Indicator
		// enter shown.
		pinItem = Build.Item<MenuItem>("PinIndicator", root, grid.Next(), null, false);
		// The ten pin sprites are children of the pin item, 0.2 apart from x 0 to 1.8, so their
		// lossy scale follows the item's.
		indicator = Build.Indicator("Pins", pinItem.transform, new Vector3(0, 0, -0.01f));
		MenuItemButton skip = Build.Button("TapToSkip", root, grid.Next(), false);
		// This text is a plain child of the button, not a MenuItem. Program.DescribeScreen reports
		// it only while the button's scale leaves it visible.
		Build.Text("TapToSkipText", skip.transform, new Vector3(0, 0, -0.01f), "TAP TO SKIP");
		tapToSkip = skip;
		skipIndicator = Build.Item<MenuItem>("Indicator", root, grid.Next());
	}

	static void CardParts(Transform root, Build.Grid grid, out MenuItem scoreItem, out MenuItem cardBG, out ScoreCard card)
	{
		// Both items are built with enterShown false. The score indicator takes a grid slot, but
		// the card background sits off the grid at (0, -3), and the score card is its child at
		// local z -0.01.
		scoreItem = Build.Item<MenuItem>("ScoreIndicator", root, grid.Next(), null, false);
		cardBG = Build.Item<MenuItem>("ScoreCardBG", root, new Vector3(0, -3, 0), null, false);
		card = Build.Card("ScoreCard", cardBG.transform, new Vector3(0, 0, -0.01f));
	}

	static GameObject HUDQuickStrike()
	{
		Transform root; Build.Grid grid;
		HUDQuickStrike screen = Screen<HUDQuickStrike>("HUDQuickStrike", out root, out grid);
		// After HudParts' four slots, the score indicator lands at slot 4.
		HudParts(root, grid, out screen._PauseButton, out screen._PinIndicatorItem, out screen._PinIndicator, out screen._TapToSkip, out screen._Indicator);
		CardParts(root, grid, out screen._ScoreIndicatorItem, out screen._ScoreCardBG, out screen._ScoreCard);
		// The throw animation sits off the grid, with its hand and arrow sprites at its origin.
		screen._ThrowAnimation = Build.Obj("ThrowAnimation", root, new Vector3(0, -1, -0.1f)).AddComponent<ThrowAnimation>();
		screen._ThrowAnimation._Hand = Build.SpriteObj("Hand", screen._ThrowAnimation.transform, new Vector3(0, 0, 0));
		screen._ThrowAnimation._Arrow = Build.SpriteObj("Arrow", screen._ThrowAnimation.transform, new Vector3(0, 0, 0));
		return root.gameObject;
	}

	static GameObject HUDPractice()
	{
		Transform root; Build.Grid grid;
		HUDPractice screen = Screen<HUDPractice>("HUDPractice", out root, out grid);
		// Practice has only the shared HUD parts and no score card.
		HudParts(root, grid, out screen._PauseButton, out screen._PinIndicatorItem, out screen._PinIndicator, out screen._TapToSkip, out screen._Indicator);
		return root.gameObject;
	}

	static GameObject HUDPassAndPlay()
	{
		Transform root; Build.Grid grid;
		HUDPassAndPlay screen = Screen<HUDPassAndPlay>("HUDPassAndPlay", out root, out grid);
		HudParts(root, grid, out screen._PauseButton, out screen._PinIndicatorItem, out screen._PinIndicator, out screen._TapToSkip, out screen._Indicator);
		CardParts(root, grid, out screen._ScoreIndicatorItem, out screen._ScoreCardBG, out screen._ScoreCard);
		return root.gameObject;
	}

	static GameObject HUDTrickShot()
	{
		Transform root; Build.Grid grid;
		HUDTrickShot screen = Screen<HUDTrickShot>("HUDTrickShot", out root, out grid);
		// The trick shot HUD has only the pause button and the indicator, built directly rather
		// than through HudParts.
		screen._PauseButton = Build.Button("Button_Pause", root, grid.Next());
		screen._Indicator = Build.Item<MenuItem>("Indicator", root, grid.Next());
		return root.gameObject;
	}

	static GameObject GameplayHUD()
	{
		Transform root; Build.Grid grid;
		GameplayHUD screen = Screen<GameplayHUD>("GameplayHUD", out root, out grid);
		MenuItem unusedIndicator;
		HudParts(root, grid, out screen._PauseButton, out screen._PinIndicatorItem, out screen._PinIndicator, out screen._TapToSkip, out unusedIndicator);
		CardParts(root, grid, out screen._ScoreIndicatorItem, out screen._ScoreCardBG, out screen._ScoreCard);
		// Empty arrays, not null.
		screen._goThrowScoreTextArray = new GameObject[0];
		screen._goTurnScoreTextArray = new GameObject[0];
		return root.gameObject;
	}

	/// <summary>The message sprites follow eAnimatedMessageType's order; six laser sprites.</summary>
	static void CheeringParts(Transform root, Build.Grid grid, out MenuItem panel, out SpriteRenderer message, out SpriteRenderer lazer,
		out Sprite[] messages, out Sprite[] lazers)
	{
		// The panel is a MenuItem on the grid. Message is a sprite off the grid, 0.1 in front of
		// the root, and Lazer is a sprite child of the panel.
		panel = Build.Item<MenuItem>("SFXPanel", root, grid.Next());
		// Program.DescribeScreen reports a visible sprite on an object named "Message" as its
		// sprite name in brackets, so this object's name matters.
		message = Build.SpriteObj("Message", root, new Vector3(0, 0, -0.1f));
		lazer = Build.SpriteObj("Lazer", panel.transform, new Vector3(0, 0, -0.01f));
		// One sprite per eAnimatedMessageType member name, in the order Enum.GetNames returns,
		// which is by the members' values. Each sprite is named after its member.
		messages = Build.Sprites(System.Enum.GetNames(typeof(eAnimatedMessageType)));
		lazers = Build.Sprites("Lazer0", "Lazer1", "Lazer2", "Lazer3", "Lazer4", "Lazer5");
	}

	static GameObject HUDCheering()
	{
		Transform root; Build.Grid grid;
		HUDCheering screen = Screen<HUDCheering>("HUDCheering", out root, out grid);
		CheeringParts(root, grid, out screen._SFXPanel, out screen._Message, out screen._Lazer, out screen._MessageList, out screen._LazerSprites);
		// UnlockedBall and TrickShotNum follow the panel, at slots 1 and 2. Their shadow fields
		// are the labels' own shadow children from Build.Label.
		screen._UnlockedBall = Build.Label("UnlockedBall", root, grid.Next(), string.Empty);
		screen._UnlockBallShadow = screen._UnlockedBall._TextMeshShadow;
		screen._TrickShotNum = Build.Label("TrickShotNum", root, grid.Next(), string.Empty);
		screen._TrickShotNumShadow = screen._TrickShotNum._TextMeshShadow;
		return root.gameObject;
	}

	static GameObject PauseQuickStrike()
	{
		Transform root; Build.Grid grid;
		PauseQuickStrike screen = Screen<PauseQuickStrike>("PauseQuickStrike", out root, out grid);
		// Five buttons take slots 0 to 4 and the music toggle slot 5. The score card sits off the
		// grid at (0, -3).
		Buttons(root, grid, "Button_Resume", "Button_Restart", "Button_Menu", "Button_PreviousPlayer", "Button_NextPlayer");
		screen._MusicToggle = Build.Toggle("Button_MusicToggle", root, grid.Next());
		screen._ScoreCard = Build.Card("ScoreCard", root, new Vector3(0, -3, 0));
		return root.gameObject;
	}

	static GameObject PausePractice()
	{
		Transform root; Build.Grid grid;
		PausePractice screen = Screen<PausePractice>("PausePractice", out root, out grid);
		// Three buttons and the music toggle, with no score card.
		Buttons(root, grid, "Button_Resume", "Button_Restart", "Button_Menu");
		screen._MusicToggle = Build.Toggle("Button_MusicToggle", root, grid.Next());
		return root.gameObject;
	}

	static GameObject PausePassAndPlay()
	{
		Transform root; Build.Grid grid;
		PausePassAndPlay screen = Screen<PausePassAndPlay>("PausePassAndPlay", out root, out grid);
		Buttons(root, grid, "Button_Resume", "Button_Restart", "Button_Menu");
		screen._MusicToggle = Build.Toggle("Button_MusicToggle", root, grid.Next());
		// Two cards 1.5 apart, at y -2 and y -3.5.
		screen._ScoreCard1 = Build.Card("ScoreCard1", root, new Vector3(0, -2, 0));
		screen._ScoreCard2 = Build.Card("ScoreCard2", root, new Vector3(0, -3.5f, 0));
		return root.gameObject;
	}

	static GameObject PauseTrickShot()
	{
		Transform root; Build.Grid grid;
		PauseTrickShot screen = Screen<PauseTrickShot>("PauseTrickShot", out root, out grid);
		Buttons(root, grid, "Button_Resume", "Button_Restart", "Button_Menu");
		screen._MusicToggle = Build.Toggle("Button_MusicToggle", root, grid.Next());
		return root.gameObject;
	}

	static GameObject PauseScreen()
	{
		Transform root; Build.Grid grid;
		PauseScreen screen = Screen<PauseScreen>("PauseScreen", out root, out grid);
		Buttons(root, grid, "Button_Resume", "Button_Restart", "Button_Menu", "Button_PreviousPlayer", "Button_NextPlayer");
		screen._MusicToggle = Build.Toggle("Button_MusicToggle", root, grid.Next());
		// The only pause screen that also has a sound toggle, at slot 6.
		screen._SoundToggle = Build.Toggle("Button_SoundToggle", root, grid.Next());
		screen._ScoreCard = Build.Card("ScoreCard", root, new Vector3(0, -3, 0));
		return root.gameObject;
	}

	static GameObject GameOverQuickStrike()
	{
		Transform root; Build.Grid grid;
		GameOverQuickStrike screen = Screen<GameOverQuickStrike>("GameOverQuickStrike", out root, out grid);
		Buttons(root, grid, "Button_Retry", "Button_Menu");
		screen._MusicToggle = Build.Toggle("Button_MusicToggle", root, grid.Next());
		// ScoreText takes slot 3, after Retry, Menu and the music toggle.
		screen._ScoreText = Build.Label("ScoreText", root, grid.Next(), string.Empty).GetComponent<TextMesh>();
		screen._ScoreCard = Build.Card("ScoreCard", root, new Vector3(0, -3, 0));
		return root.gameObject;
	}

	static GameObject GameOverPassAndPlay()
	{
		Transform root; Build.Grid grid;
		GameOverPassAndPlay screen = Screen<GameOverPassAndPlay>("GameOverPassAndPlay", out root, out grid);
		Buttons(root, grid, "Button_Retry", "Button_Menu");
		screen._MusicToggle = Build.Toggle("Button_MusicToggle", root, grid.Next());
		screen._ScoreText = Build.Label("ScoreText", root, grid.Next(), string.Empty).GetComponent<TextMesh>();
		screen._ScoreCard1 = Build.Card("ScoreCard1", root, new Vector3(0, -2, 0));
		screen._ScoreCard2 = Build.Card("ScoreCard2", root, new Vector3(0, -3.5f, 0));
		return root.gameObject;
	}

	static GameObject DisplayLogo()
	{
		Transform root; Build.Grid grid;
		DisplayLogo screen = Screen<DisplayLogo>("DisplayLogo", out root, out grid);
		// The logo is a plain sprite at the root's origin, with no MenuItem or collider.
		screen._Logo = Build.SpriteObj("Logo", root, new Vector3(0, 0, 0)).gameObject;
		return root.gameObject;
	}

	static GameObject DisplayCheering()
	{
		Transform root; Build.Grid grid;
		DisplayCheering screen = Screen<DisplayCheering>("DisplayCheering", out root, out grid);
		CheeringParts(root, grid, out screen._SFXPanel, out screen._Message, out screen._Lazer, out screen._MessageList, out screen._LazerSprites);
		// Label and TrickShotNumber follow the panel, at slots 1 and 2.
		screen._Label = Build.Label("Label", root, grid.Next(), string.Empty);
		screen._TrickShotNumber = Build.Label("TrickShotNumber", root, grid.Next(), string.Empty);
		return root.gameObject;
	}
}
