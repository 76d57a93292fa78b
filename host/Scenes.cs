/*
 * Hands two scene builders to Engine.RegisterScene under the names "Loading" and "GameScene";
 * Program.Start loads "Loading" right after Register. BuildLoading makes a UI camera, a play list
 * and a menu screen manager named "Loading" that holds one screen. BuildGameScene makes the main,
 * UI and display cameras and a larger play list, builds the lanes, handlers, pin setters, prefabs
 * and camera moves through BuildWorld, and then creates two screen managers, "Main" and
 * "DisplayScreen". Each manager is wired to its own orthographic camera and to prefabs from
 * Screens. Lane offsets come from the constants, so lanes, setters, player positions and camera
 * moves line up.
 */
using UnityEngine;

/// <summary>
/// The two scenes of the game, built as the Unity scenes hold them: "Loading" (the splash) and
/// "GameScene" (lanes, pin setters, ball, cameras, sound, and the menu screen managers with a
/// prefab for every screen). Sizes suit the engine stand-in's plain physics: a ball at 12 units/s
/// moves 0.24 per fixed step, so pins and the pit's collection trigger are deeper than that, and
/// the trigger is wider than the lane.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Layer of the lanes object. Ball._ShadowIgnoreLayers is built from it as a bit mask, 1
	/// &lt;&lt; 8 = 256, so changing it changes both.
	/// </summary>
	public const int LaneLayer = 8;
	/// <summary>
	/// The UI and display cameras sit 200 apart on x. Program.ScreenPointOf picks DisplayCamera for
	/// a collider object within 50 units of DisplayCameraPosition.x and UICamera for any other, so
	/// moving either one means that 50-unit test must still tell their objects apart.
	/// </summary>
	public static readonly Vector3 UICameraPosition = new Vector3(100, 0, 0);
	public static readonly Vector3 DisplayCameraPosition = new Vector3(-100, 0, 0);
	/// <summary>
	/// X offset of the second lane. It is used for its lane data, its pin setter, PlayerPosition2
	/// and the FocusPlay2 and FocusPins2 camera moves, so changing it here keeps them all on the
	/// same lane.
	/// </summary>
	public const float SecondLaneX = 3f;

	/// <summary>
	/// Program.Start calls this after Engine.Reset and before loading "Loading", so both names are
	/// registered before any scene is loaded by name.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Loading", BuildLoading);
		Engine.RegisterScene("GameScene", BuildGameScene);
	}

	/// <summary>
	/// Sets both orthographicSize and fieldOfView whatever the mode. Unity uses the size for
	/// orthographic cameras and the field of view otherwise. A size of 5 is half the visible
	/// height, so 10 units are shown.
	/// </summary>
	static Camera NewCamera(string name, Vector3 position, bool orthographic)
	{
		Camera camera = Build.Obj(name, null, position).AddComponent<Camera>();
		camera.orthographic = orthographic;
		camera.orthographicSize = 5f;
		camera.fieldOfView = 60f;
		return camera;
	}

	static void BuildLoading()
	{
		Camera uiCamera = NewCamera("UICamera", UICameraPosition, true);

		// The music list is an empty array, not null. The effects list holds only the two loading
		// clips and the default click.
		CPlayList playList = Build.Obj("PlayList", null).AddComponent<CPlayList>();
		playList._MusicList = new AudioClip[0];
		playList._SFXList = Build.Clips(Common.SFX_Loading1, Common.SFX_Loading2, Common.SFX_DefaultClick);

		MenuScreenManager screens = Build.Obj("LoadingScreens", null).AddComponent<MenuScreenManager>();
		screens._Name = "Loading";
		screens._UICamera = uiCamera;
		// Must match a prefab name in _MenuScreens; Screens.LoadingScreen names its prefab
		// "LoadingScreen".
		screens._DefaultScreen = "LoadingScreen";
		screens._MenuScreens = new GameObject[] { Screens.LoadingScreen() };
	}

	static void BuildGameScene()
	{
		// Starts at the same spot as playPosition in BuildWorld, which is where the FocusPlay move
		// ends. The "MainCamera" tag is what Camera.main finds, and Program.ScreenPointOf falls
		// back on Camera.main for objects without a BoxCollider2D.
		Camera mainCamera = NewCamera("Main Camera", new Vector3(0, 0.61f, -1.4f), false);
		mainCamera.gameObject.tag = "MainCamera";
		mainCamera.gameObject.AddComponent<CameraFollow>();
		Camera uiCamera = NewCamera("UICamera", UICameraPosition, true);
		Camera displayCamera = NewCamera("DisplayCamera", DisplayCameraPosition, true);

		CPlayList playList = Build.Obj("PlayList", null).AddComponent<CPlayList>();
		playList._MusicList = Build.Clips(Common.Music_MainMenu, Common.Music_Crowd);
		playList._SFXList = Build.Clips(Common.SFX_Loading1, Common.SFX_Loading2, Common.SFX_DefaultClick,
			Common.SFX_BallRoll, Common.SFX_Throw, Common.SFX_PinHitPin, Common.SFX_PinHitBall,
			Common.SFX_CrowdCheer, Common.SFX_CrowdBoo, Common.SFX_Strike, Common.SFX_Spare, Common.SFX_Great,
			Common.SFX_Nice, Common.SFX_Retry, Common.SFX_Split, Common.SFX_Robotic);

		// The main camera is passed in so that CameraHandler can register it under "Main".
		BuildWorld(mainCamera);

		MenuScreenManager main = Build.Obj("MenuScreenManager", null).AddComponent<MenuScreenManager>();
		main._Name = "Main";
		main._UICamera = uiCamera;
		// Must match the name of a prefab from Screens.MainScreens, where MainMenu is built under
		// that name.
		main._DefaultScreen = "MainMenu";
		main._MenuScreens = Screens.MainScreens();

		MenuScreenManager display = Build.Obj("DisplayScreenManager", null).AddComponent<MenuScreenManager>();
		display._Name = "DisplayScreen";
		display._UICamera = displayCamera;
		// Given an empty default name rather than one of its two display prefabs.
		// Program.DescribeScreen finds this manager by the name "DisplayScreen".
		display._DefaultScreen = string.Empty;
		display._MenuScreens = Screens.DisplayScreens();
	}

	static void BuildWorld(Camera mainCamera)
	{
		BowlingLaneHandler lanes = Build.Obj("BowlingLanes", null).AddComponent<BowlingLaneHandler>();
		lanes.gameObject.layer = LaneLayer;
		// Two lanes, at x 0 and x SecondLaneX, both centred at z 9.6.
		lanes._BowlingLanes = new BowlingLaneData[] { Lane(0f), Lane(SecondLaneX) };

		// All gameplay handlers are components on this one object, and GamePlayHandler gets each
		// reference assigned directly.
		GameObject handlerObject = Build.Obj("GamePlayHandler", null);
		GamePlayHandler handler = handlerObject.AddComponent<GamePlayHandler>();
		handler._PinSetterHandler = handlerObject.AddComponent<PinSetterHandler>();
		handler._BallHandler = handlerObject.AddComponent<BallHandler>();
		handler._ObjectsHandler = handlerObject.AddComponent<ObjectsHandler>();
		handler._PlayerManager = handlerObject.AddComponent<PlayerManager>();
		handler._CameraHandler = handlerObject.AddComponent<CameraHandler>();
		handler._AnimationCurveHandler = handlerObject.AddComponent<AnimationCurveHandler>();
		handler._CameraAnimator = handlerObject.AddComponent<CameraAnimator>();
		handler._SpawnPoint = handlerObject.AddComponent<SpawnPoint>();
		handler._SpawnPoint._PlayerPosition1 = Build.Obj("PlayerPosition1", handlerObject.transform, new Vector3(0, 0.11f, 0)).transform;
		handler._SpawnPoint._PlayerPosition2 = Build.Obj("PlayerPosition2", handlerObject.transform, new Vector3(SecondLaneX, 0.11f, 0)).transform;
		handler._CameraHandler.SetCamera("Main", mainCamera);

		// One normal and one red pin prefab are shared by both pin setters.
		GameObject pinPrefab = PinPrefab("Pin", ePinType.Normal);
		GameObject redPinPrefab = PinPrefab("RedPin", ePinType.Red);
		handler._PinSetterHandler._Setters = new PinSetter[]
		{
			PinSetter("PinSetter1", 0f, pinPrefab, redPinPrefab),
			PinSetter("PinSetter2", SecondLaneX, pinPrefab, redPinPrefab),
		};

		handler._BallHandler._BallPrefab = BallPrefab();
		handler._PlayerDirectionControlPrefab = DirectionControlPrefab();

		// playPosition and playAngle are the resting camera pose. Every Focus move ends there,
		// shifted by lane2 for the second lane. Worked: FocusPlay2 starts at (3, 2, 12) and ends
		// at (3, 0.61, -1.4).
		Vector3 playPosition = new Vector3(0, 0.61f, -1.4f);
		Vector3 playAngle = new Vector3(5.2f, 0, 0);
		Vector3 lane2 = new Vector3(SecondLaneX, 0, 0);
		// Demo has two 4-second steps with repeat -1 that swing from (-1, 2, -4) to (4, 2, -4) and
		// back. The four Focus sequences are each one 1-second step with repeat 0.
		handler._CameraAnimator._CameraAnimationSequence = new CameraAnimationSequence[]
		{
			Sequence("Demo", -1, Step(new Vector3(-1, 2, -4), new Vector3(15, 20, 0), new Vector3(4, 2, -4), new Vector3(15, -20, 0), 4f),
				Step(new Vector3(4, 2, -4), new Vector3(15, -20, 0), new Vector3(-1, 2, -4), new Vector3(15, 20, 0), 4f)),
			Sequence("FocusPlay", 0, Step(new Vector3(0, 2, 12), new Vector3(25, 0, 0), playPosition, playAngle, 1f)),
			Sequence("FocusPlay2", 0, Step(new Vector3(0, 2, 12) + lane2, new Vector3(25, 0, 0), playPosition + lane2, playAngle, 1f)),
			Sequence("FocusPins1", 0, Step(new Vector3(0, 1.2f, 15), new Vector3(15, 0, 0), playPosition, playAngle, 1f)),
			Sequence("FocusPins2", 0, Step(new Vector3(0, 1.2f, 15) + lane2, new Vector3(15, 0, 0), playPosition + lane2, playAngle, 1f)),
		};
	}

	static BowlingLaneData Lane(float x)
	{
		BowlingLaneData lane = new BowlingLaneData();
		// The lane centre lies 9.6 down the z axis from the player positions at z 0.
		lane._Position = new Vector3(x, 0, 9.6f);
		lane._OilAreaPhyMaterial = new PhysicMaterial();
		lane._HookAreaPhyMaterial = new PhysicMaterial();
		return lane;
	}

	static CameraAnimationData Step(Vector3 startPosition, Vector3 startRotation, Vector3 endPosition, Vector3 endRotation, float time)
	{
		CameraAnimationData data = new CameraAnimationData();
		data._StartPosition = startPosition;
		data._StartRotation = startRotation;
		data._EndPosition = endPosition;
		data._EndRotation = endRotation;
		data._Time = time;
		return data;
	}

	static CameraAnimationSequence Sequence(string name, int repeat, params CameraAnimationData[] steps)
	{
		CameraAnimationSequence sequence = new CameraAnimationSequence();
		sequence._SequenceName = name;
		sequence._Repeat = repeat;
		sequence._DataSequence = steps;
		return sequence;
	}

	/// <summary>
	/// One lane's pin setter: the spawn point 18 down the lane, the sweep board and bar, the frame
	/// that lifts the pins, and the pit's collection trigger behind the pins.
	/// </summary>
	static PinSetter PinSetter(string name, float x, GameObject pinPrefab, GameObject redPinPrefab)
	{
		// Children sit at fixed local z down the lane: cleaning board at 17.5, pin frame and spawn
		// point at 18, pit trigger at 20.2. All are relative to the setter, which is placed at the
		// lane's x.
		GameObject go = Build.Obj(name, null, new Vector3(x, 0, 0));
		PinSetterAnimator animator = go.AddComponent<PinSetterAnimator>();
		animator._CleaningBoard = Build.Obj("CleaningBoard", go.transform, new Vector3(0, 0.6f, 17.5f)).transform;
		animator._Cleaner = Build.Obj("Cleaner", animator._CleaningBoard, new Vector3(0, -0.4f, 0)).transform;
		BoxCollider cleanerCollider = animator._Cleaner.gameObject.AddComponent<BoxCollider>();
		// The cleaner hangs 0.4 below the board. Its collider is 1.6 wide, 0.3 high and 0.1 deep.
		cleanerCollider.size = new Vector3(1.6f, 0.3f, 0.1f);
		animator._CleanerCollider = cleanerCollider;
		animator._PinFrame = Build.Obj("PinFrame", go.transform, new Vector3(0, 0.7f, 18f)).transform;

		PinSetter setter = go.AddComponent<PinSetter>();
		setter._PinPrefab = pinPrefab;
		setter._RedPinPrefab = redPinPrefab;
		setter._PinSpawnPoint = Build.Obj("PinSpawnPoint", go.transform, new Vector3(0, 0, 18f));

		GameObject pit = Build.Obj("PitTrigger", go.transform, new Vector3(0, 0.5f, 20.2f));
		BoxCollider trigger = pit.AddComponent<BoxCollider>();
		// Centred at z 20.2 and 2 deep, the trigger spans z 19.2 to 21.2 and x -1.5 to 1.5 around
		// the lane. That depth is over eight times the ball's 0.24 step.
		trigger.size = new Vector3(3f, 2f, 2f);
		trigger.isTrigger = true;
		setter._CollectionTrigger = pit.AddComponent<PinSetterCollectionTrigger>();
		return setter;
	}

	static GameObject PinPrefab(string name, ePinType type)
	{
		GameObject prefab = Engine.CreatePrefab(name);
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<Rigidbody>();
		BoxCollider collider = prefab.AddComponent<BoxCollider>();
		// The pin collider is 0.12 wide and deep and 0.38 tall.
		collider.size = new Vector3(0.12f, 0.38f, 0.12f);
		prefab.AddComponent<Pin>()._PinType = type;
		return prefab;
	}

	static GameObject BallPrefab()
	{
		GameObject prefab = Engine.CreatePrefab("BallPrefab");
		// Scale 0.22 with a collider radius of 0.5 gives a world radius of 0.11, the same as the
		// player positions' y. A ball spawned there therefore has its bottom at y 0. Being
		// kinematic, it is not moved by physics forces.
		prefab.transform.localScale = new Vector3(0.22f, 0.22f, 0.22f);
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<Rigidbody>().isKinematic = true;
		prefab.AddComponent<SphereCollider>().radius = 0.5f;
		Ball ball = prefab.AddComponent<Ball>();
		// Mask 1 << 8 = 256, the lane layer.
		ball._ShadowIgnoreLayers = 1 << LaneLayer;
		// The shadow is its own prefab with a blank sprite child, not a child of the ball prefab.
		GameObject shadow = Engine.CreatePrefab("BallShadow");
		Build.SpriteObj("ShadowSprite", shadow.transform, new Vector3(0, 0, 0));
		ball._ShadowPrefab = shadow;
		return prefab;
	}

	static GameObject DirectionControlPrefab()
	{
		GameObject prefab = Engine.CreatePrefab("PlayerDirectionControl");
		PlayerDirectionControl control = prefab.AddComponent<PlayerDirectionControl>();
		// The arrow sprite is a child of ArrowHolder, 0.5 to its right, and only the holder is
		// stored on the control.
		control._ArrowHolder = Build.Obj("ArrowHolder", prefab.transform);
		Build.SpriteObj("Arrow", control._ArrowHolder.transform, new Vector3(0.5f, 0, 0));
		return prefab;
	}
}
