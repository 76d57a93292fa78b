/*
 * Drives scene components one at a time through Engine.Step and World.Wait, then checks the
 * transforms, colliders, materials and prefs they leave. Each test starts from World.Reset, builds
 * its GameObjects and sets component fields by hand, then advances time in frames of World.Frame.
 * Near compares vectors within 0.01. Hit casts a 5-unit ray straight down against layer 8 only, so
 * it finds floor and lane colliders but not a ball's collider on the default layer. Expected
 * values are worked out from the configured fields and the time that has passed.
 */
using System.Collections.Generic;
using System.Linq;
using CAnimationFramework.CAction;
using UnityEngine;
using Xunit;

/// <summary>Scene components, built as a scene holds them and run through the engine's loop.</summary>
public class ComponentTests
{
	static readonly Vector3 Down = new Vector3(0, -1, 0);

	/// <summary>
	/// Passes when the two vectors are less than 0.01 apart in overall distance, not per axis. A
	/// failed check prints both vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", was " + actual);
	}

	/// <summary>
	/// Advances one frame of World.Frame seconds. Tests that need a set span of time use World.Wait
	/// instead.
	/// </summary>
	static void Step() { Engine.Step(World.Frame); }

	static RaycastHit Hit(Vector3 from)
	{
		RaycastHit hit;
		// The mask 1 << 8 limits the cast to layer 8. On a miss the default hit comes back with a
		// null collider, which the lane test checks with Assert.Null.
		Physics.Raycast(new Ray { origin = from, direction = Down }, out hit, 5f, 1 << 8);
		return hit;
	}

	[Fact]
	public void BallShadowLiesOnTheSurfaceUnderTheBallAndHidesWhenNothingIsThere()
	{
		World.Reset();
		GameObject floor = new GameObject("Floor");
		floor.layer = 8;
		// With scale (4, 1, 4) the floor box spans x and z from -2 to 2 and y from -1 to 0, so its
		// top face is at height 0.
		floor.transform.position = new Vector3(0, -0.5f, 0);
		floor.transform.localScale = new Vector3(4, 1, 4);
		floor.AddComponent<BoxCollider>();
		GameObject shadowPrefab = Engine.CreatePrefab("BallShadow");
		Ball ball = null;
		// The ball and its fields are set inside BuildScene, so they are in place before the first
		// Step runs the component.
		Engine.BuildScene(() =>
		{
			ball = new GameObject("Ball").AddComponent<Ball>();
			ball.gameObject.AddComponent<SphereCollider>();
			ball._ShadowPrefab = shadowPrefab;
			ball._ShadowIgnoreLayers = 1 << 8;
			ball.transform.position = new Vector3(0, 0.5f, 0);
		});
		Step();
		// The shadow is the ball's first child, made from the prefab during the first Step.
		GameObject shadow = ball.transform.GetChild(0).gameObject;
		// The projector sits 1 above the ball: 0.5 + 1 = 1.5.
		Near(new Vector3(0, 1.5f, 0), GameObject.Find("BlobShadowProjector").transform.position);
		// The shadow rests 0.01 above the floor top at 0 and faces straight down.
		Near(new Vector3(0, 0.01f, 0), shadow.transform.position);
		Near(Down, shadow.transform.forward);

		// After the ball rises to 0.9 and moves sideways, the shadow still lies at 0.01, directly
		// under the new x and z.
		ball.transform.position = new Vector3(1, 0.9f, -1);
		Step();
		Near(new Vector3(1, 0.01f, -1), shadow.transform.position);

		// x = 5 is past the floor's half-width of 2, so nothing is below the ball and the shadow
		// hides.
		ball.transform.position = new Vector3(5, 0.5f, 0);
		Step();
		Assert.False(shadow.activeInHierarchy);
		ball.transform.position = new Vector3(0, 1.2f, 0); // the ray of 2 from 1 above the ball ends short
		Step();
		Assert.False(shadow.activeInHierarchy);
		// Back over the floor, the same shadow object shows again instead of being rebuilt.
		ball.transform.position = new Vector3(0, 0.5f, 0);
		Step();
		Assert.True(shadow.activeInHierarchy);
	}

	[Fact]
	public void EachLaneGetsAnOilAreaThenAHookAreaSplitByItsOilRatio()
	{
		World.Reset();
		PhysicMaterial oil = new PhysicMaterial(), hook = new PhysicMaterial();
		// On its first Step the handler builds one child per lane, named BowlingLane_<index>,
		// holding OilArea_<index> and HookArea_<index> colliders that the layer-8 ray finds.
		BowlingLaneHandler lanes = new GameObject("BowlingLanes").AddComponent<BowlingLaneHandler>();
		lanes.gameObject.layer = 8;
		BowlingLaneData second = new BowlingLaneData();
		second._Position = new Vector3(3, 0, 10);
		second._Dimension = new Vector3(2, 1, 20);
		second._OilMarkRatio = 0.75f;
		second._OilAreaPhyMaterial = oil;
		second._HookAreaPhyMaterial = hook;
		// The first lane keeps BowlingLaneData's defaults. Its oil and hook boundary falls between
		// z 5.7 and 5.85.
		lanes._BowlingLanes = new BowlingLaneData[] { new BowlingLaneData(), second };
		Step();

		Assert.Equal("OilArea_0", Hit(new Vector3(0, 1, 5.7f)).collider.name);
		Assert.Equal("HookArea_0", Hit(new Vector3(0, 1, 5.85f)).collider.name);
		Assert.Equal(2, GameObject.Find("BowlingLane_1").transform.childCount);
		// Lane 1 is centred at z 10 with length 20, so it covers z 0 to 20 and x 2 to 4. The point
		// at z -0.1 lies before its start.
		Assert.Null(Hit(new Vector3(3, 1, -0.1f)).collider);
		RaycastHit start = Hit(new Vector3(3, 1, 0.1f));
		Assert.Equal("OilArea_1", start.collider.name);
		Assert.Same(oil, start.collider.material);
		// The top surface sits at the lane's position height of 0.
		Assert.Equal(0f, start.point.y, 3);
		// An oil ratio of 0.75 splits the lane at 0 + 0.75 × 20 = 15: oil covers z 0 to 15 and
		// hook covers 15 to 20.
		Assert.Equal("OilArea_1", Hit(new Vector3(3, 1, 14.9f)).collider.name);
		// x 4.1 lies past the lane's half-width of 1 from its centre at x 3.
		Assert.Null(Hit(new Vector3(4.1f, 1, 5f)).collider);
		RaycastHit end = Hit(new Vector3(3, 1, 15.1f));
		Assert.Equal("HookArea_1", end.collider.name);
		Assert.Same(hook, end.collider.material);
		Assert.Equal("HookArea_1", Hit(new Vector3(3, 1, 19.9f)).collider.name);
		Assert.Null(Hit(new Vector3(3, 1, 20.1f)).collider);
	}

	[Fact]
	public void SpinningPropsTurnAtTheirRates()
	{
		World.Reset();
		BallRotation ball = new GameObject("Ball").AddComponent<BallRotation>();
		ball._TargetBallRotation = new Vector3(0, 200, 0);
		ContinuousRoatation wheel = new GameObject("Wheel").AddComponent<ContinuousRoatation>();
		wheel._Rotation = new Vector3(0, 90, 0);
		// Constantrotation is added with no fields set. The logo's facing is checked at 0.5, 2.8
		// and 3 s.
		Transform logo = new GameObject("Logo").AddComponent<Constantrotation>().transform;

		World.Wait(0.5f);
		// 0.5 s × 90 degrees per second = 45.
		Assert.Equal(45f, wheel.transform.localEulerAngles.y, 1);
		Near(new Vector3(0, 0.866f, -0.5f), logo.forward); // 720 - 120 degrees about x
		World.Wait(0.5f);
		float firstSecond = ball.transform.localEulerAngles.y;
		Assert.InRange(firstSecond, 70f, 80f); // speed eases 0 -> 200(1 - e^-1): about 76 degrees
		World.Wait(1f);
		// Integrating 200(1 - e^-t) from 1 to 2 gives about 153 degrees, because the speed is
		// closer to 200 in the second second.
		Assert.InRange(ball.transform.localEulerAngles.y - firstSecond, 150f, 170f);
		// 2 s × 90 = 180.
		Assert.Equal(180f, wheel.transform.localEulerAngles.y, 1);
		World.Wait(0.8f);
		Near(new Vector3(0, -0.743f, 0.669f), logo.forward); // 48 degrees left
		World.Wait(0.2f);
		Near(new Vector3(0, 0, 1), logo.forward);
		// At 3 s the logo faces forward again with an x angle of 0.
		Assert.Equal(0f, logo.localEulerAngles.x, 2);
	}

	[Fact]
	public void MovingPropsAnimateFollowAndTrackTheTilt()
	{
		World.Reset();
		// TrialAnimation has no fields set. The checks show it moving along local x, growing from
		// scale 1 and turning toward (180, 0, 180), halfway there at 2.5 s.
		Transform trial = new GameObject("Trial").AddComponent<TrialAnimation>().transform;
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(1, 2, 3);
		// The marker takes the target's position plus _Offset, but not the target's rotation.
		StayWithObject marker = new GameObject("Marker").AddComponent<StayWithObject>();
		marker._Target = target;
		marker._Offset = new Vector3(0, 1, 0);
		AccelerationIndicator indicator = new GameObject("Indicator").AddComponent<AccelerationIndicator>();
		indicator._Icon = new GameObject("Icon");
		indicator._Icon.transform.parent = indicator.transform;
		indicator._Icon.transform.localPosition = new Vector3(3, 1, 0);
		indicator._Range = 2f;

		World.Wait(2.5f);
		Near(new Vector3(5, 0, 0), trial.localPosition);
		Near(new Vector3(1.5f, 1.5f, 1.5f), trial.localScale);
		Near(Down, trial.forward); // halfway to (180, 0, 180)
		// (1, 2, 3) + (0, 1, 0).
		Near(new Vector3(1, 3, 3), marker.transform.position);
		Near(Down, marker.transform.forward);
		Near(new Vector3(0, 0, 0), indicator._Icon.transform.localPosition); // no tilt: centred

		target.position = new Vector3(-2, 0, 1);
		// Rolling the target 70 degrees about z must leave the marker still facing down.
		target.Rotate(new Vector3(0, 0, 70));
		World.Wait(2.6f);
		// By 5.1 s the trial has reached twice its 2.5 s offset and scale.
		Near(new Vector3(10, 0, 0), trial.localPosition);
		Near(new Vector3(2, 2, 2), trial.localScale);
		Near(new Vector3(0, 0, -1), trial.forward);
		Near(new Vector3(-1, 0, 0), trial.right);
		// (-2, 0, 1) + (0, 1, 0).
		Near(new Vector3(-2, 1, 1), marker.transform.position);
		Near(Down, marker.transform.forward);
	}

	[Fact]
	public void TappingTheMenuBallThroughTheUICameraChangesItsTexture()
	{
		World.Reset();
		Camera main = new GameObject("Main Camera").AddComponent<Camera>();
		main.gameObject.tag = "MainCamera";
		Camera ui = new GameObject("UICamera").AddComponent<Camera>();
		ui.orthographic = true;
		ui.orthographicSize = 5f;
		// The ball stands 10 units in front of the orthographic UI camera at x 100, and the tap
		// point is projected through that camera.
		ui.transform.position = new Vector3(100, 0, -10);
		GameObject ball = new GameObject("MenuBall");
		ball.transform.position = new Vector3(100, 0, 0);
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<MeshRenderer>();
		ball.AddComponent<BallTextureChange>();
		Step();
		Material material = ball.GetComponent<MeshRenderer>().material;
		// The texture after the first Step is the first sample, and each tap adds one more.
		List<string> seen = new List<string> { material.mainTexture.name };

		Vector3 point = ui.WorldToScreenPoint(ball.transform.position);
		for (int i = 0; i < 4; i++)
		{
			// A press and a release, one frame apart, make one tap.
			Engine.MouseDown(point);
			Step();
			Engine.MouseUp(point);
			Step();
			seen.Add(material.mainTexture.name);
		}
		// Every texture name is Ball followed by a number from 0 to 20.
		Assert.All(seen, name => Assert.InRange(int.Parse(name.Substring("Ball".Length)), 0, 20));
		// Repeats are allowed. Only more than two distinct names among the five samples are
		// required.
		Assert.True(seen.Distinct().Count() > 2, string.Join(",", seen));

		World.Wait(0.2f); // the pointer rests on the ball, unpressed
		// A press 200 pixels to the right misses the ball and leaves the last texture in place.
		Engine.MouseDown(point + new Vector3(200, 0, 0));
		Step();
		Assert.Equal(seen.Last(), material.mainTexture.name);
	}

	[Fact]
	public void MenuEntryAndExitFitTheScreenThenMoveScaleTurnAndTintTogether()
	{
		World.Reset();
		GameObject title = new GameObject("Title");
		SpriteRenderer sprite = title.AddComponent<SpriteRenderer>();
		MenuEntryAnimation entry = title.AddComponent<MenuEntryAnimation>();
		MenuExitAnimation exit = title.AddComponent<MenuExitAnimation>();
		// At 1280 × 720 the two flags multiply the entry's x positions by 4/3 and its x and y
		// scale by 4/3.
		entry._bAdjustSizeAccordingToScreen = entry._bAdjustPositionAccordingToScreen = true;
		// All four tracks last 1 s, so they run together.
		entry._fMove = entry._fScale = entry._fRotate = entry._fColorChange = 1f;
		entry._vStartPos = new Vector3(3, 1, 0);
		entry._vEndPos = new Vector3(-3, 2, 0);
		entry._vStartScale = new Vector3(1, 1, 1);
		entry._vEndScale = new Vector3(2, 2, 1);
		entry._vEndRotation = new Vector3(0, 0, 90);
		entry._colEndColor = new Color(1, 0, 0, 0.5f);
		// The exit adjusts positions only, so its scale runs from 2 to 1 without adjustment.
		exit._bAdjustPositionAccordingToScreen = true;
		exit._fMove = exit._fScale = exit._fRotate = exit._fColorChange = 0.5f;
		exit._vStartPos = new Vector3(-3, 2, 0);
		exit._vEndPos = new Vector3(-9, 2, 0);
		exit._vStartScale = new Vector3(2, 2, 1);
		exit._vEndScale = new Vector3(1, 1, 1);
		exit._vEndRotation = new Vector3(0, 0, 30);
		exit._colEndColor = new Color(1, 0, 0, 0);
		Step(); // Start: 1280 x 720 is a third wider than 4:3

		bool entered = false;
		entry.Animate(() => entered = true);
		World.Wait(0.5f);
		// Halfway: x goes from 3 × 4/3 = 4 to -3 × 4/3 = -4, giving 0, and y goes from 1 to 2,
		// giving 1.5.
		Near(new Vector3(0, 1.5f, 0), title.transform.position);
		// Halfway from 4/3 to 8/3 is 2, while z stays 1.
		Near(new Vector3(2, 2, 1), title.transform.localScale);
		Assert.Equal(45f, title.transform.localEulerAngles.z, 1);
		// Halfway from alpha 1 to 0.5 is 0.75.
		Assert.Equal(0.75f, sprite.color.a, 3);
		Assert.False(entered);
		World.Wait(0.5f);
		// The callback runs only after the 1 s entry ends.
		Assert.True(entered);
		Near(new Vector3(-4, 2, 0), title.transform.position);
		Near(new Vector3(2.667f, 2.667f, 1), title.transform.localScale);
		Assert.Equal(90f, title.transform.localEulerAngles.z, 1);
		Assert.Equal(0f, sprite.color.g, 3);

		exit.ExitAnim();
		World.Wait(0.3f);
		// At 0.3 of 0.5 s: -4 + 0.6 × (-12 + 4) = -8.8, and the rotation is 90 + 0.6 × (30 - 90) =
		// 54.
		Near(new Vector3(-8.8f, 2, 0), title.transform.position);
		Assert.Equal(54f, title.transform.localEulerAngles.z, 1);
		World.Wait(0.2f);
		// -9 × 4/3 = -12.
		Near(new Vector3(-12, 2, 0), title.transform.position);
		Near(new Vector3(1, 1, 1), title.transform.localScale);
		Assert.Equal(30f, title.transform.localEulerAngles.z, 1);
		Assert.Equal(0f, sprite.color.a, 3);

		// A menu item's animation stopped part way stays where it is and calls nothing back.
		MenuItemButton item = Build.Button("Item", null, new Vector3(0, 0, 0));
		bool done = false;
		item.AnimationTo("Exit", () => done = true);
		Step();
		// The item's Exit animation is stopped after one frame.
		item.StopAnimating();
		World.Wait(0.5f);
		Assert.False(done);
		// The scale is left part way, so stopping froze the item where it was.
		Assert.InRange(item.transform.localScale.x, 0.5f, 1f);
	}

	[Fact]
	public void FollowAlongMovesItsTargetFromWhereItStandsOverItsDuration()
	{
		World.Reset();
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		Transform holder = new GameObject("Holder").transform;
		holder.position = new Vector3(10, 0, 0);
		Transform target = new GameObject("Target").transform;
		target.parent = holder;
		target.localPosition = new Vector3(1, 0, 0);

		// The target starts at local x 1 under a holder at x 10. The first vector is not its
		// starting point, as the midpoint check shows.
		FollowAlong local = FollowAlong.Follow(camera, target, new Vector3(-5, -5, -5), new Vector3(3, 0, 0));
		local._Duration = 1f;
		bool done = false;
		CSharedActionsHandler.Instance.RunActionSet(CActionSet.CreateWithMainAction(local, () => done = true, eActionUpdateMode.Update, eActionTimeMode.FPSIndependant));
		World.Wait(0.5f);
		// Halfway from the actual local x 1 to 3 is 2. Starting from -5 would give -1.
		Near(new Vector3(2, 0, 0), target.localPosition);
		// 0.55 s more passes the 1 s duration, so the callback has run by now.
		World.Wait(0.55f);
		Assert.True(done);
		Near(new Vector3(3, 0, 0), target.localPosition);

		// Passing false moves in world space: target.position reaches (0, 5, 0), not
		// localPosition.
		FollowAlong world = FollowAlong.Follow(camera, target, new Vector3(0, 0, 0), new Vector3(0, 5, 0), false);
		CSharedActionsHandler.Instance.RunActionSet(CActionSet.CreateWithMainAction(world, null, eActionUpdateMode.Update, eActionTimeMode.FPSIndependant));
		// No wait is needed, because the target is already there once the set is run with the
		// default duration.
		Near(new Vector3(0, 5, 0), target.position);

		FollowAlong lost = FollowAlong.Follow(camera, target, new Vector3(0, 0, 0), new Vector3(0, 0, 9));
		lost._Duration = 1f;
		bool lostDone = false;
		CSharedActionsHandler.Instance.RunActionSet(CActionSet.CreateWithMainAction(lost, () => lostDone = true, eActionUpdateMode.Update, eActionTimeMode.FPSIndependant));
		World.Wait(0.3f);
		// Destroying the target part way through ends the follow without its callback.
		Object.Destroy(target.gameObject);
		World.Wait(1f);
		Assert.False(lostDone);
	}

	[Fact]
	public void ToolsClearSavedDataCombineChildMeshesAndKeepCamerasByName()
	{
		World.Reset();
		// ClearPlayerPrefs acts only on a Step where _Clear is true, then resets the flag so later
		// saves survive.
		ClearPlayerPrefs clear = new GameObject("ClearPlayerPrefs").AddComponent<ClearPlayerPrefs>();
		PlayerPrefs.SetInt(Common.UnlockedLevelNumber, 7);
		Step();
		Assert.Equal(7, PlayerPrefs.GetInt(Common.UnlockedLevelNumber));
		clear._Clear = true;
		Step();
		Assert.False(clear._Clear);
		// Clearing removes the saved level, so GetInt falls back to 0.
		Assert.Equal(0, PlayerPrefs.GetInt(Common.UnlockedLevelNumber));
		PlayerPrefs.SetInt(Common.UnlockedLevelNumber, 4);
		Step();
		Assert.Equal(4, PlayerPrefs.GetInt(Common.UnlockedLevelNumber));

		CombineMaterial combine = new GameObject("Lanes").AddComponent<CombineMaterial>();
		GameObject[] parts = new GameObject[2];
		for (int i = 0; i < parts.Length; i++)
		{
			parts[i] = new GameObject("Part" + i);
			parts[i].transform.parent = combine.transform;
			parts[i].AddComponent<MeshFilter>().mesh = new Mesh();
		}
		// One material, taken from the first part's renderer, becomes the shared list for the
		// combined mesh.
		Material[] shared = { parts[0].AddComponent<MeshRenderer>().material };
		combine._SharedMaterials = shared;
		// On Step, combining deactivates each child part and gives the parent a mesh with one
		// submesh per part.
		Step();
		Assert.All(parts, part => Assert.False(part.activeInHierarchy));
		Assert.True(combine.gameObject.activeInHierarchy);
		Assert.NotNull(combine.GetComponent<MeshFilter>().mesh);
		Assert.Equal(shared, combine.GetComponent<MeshRenderer>().sharedMaterials);
		Assert.Equal(2, combine.GetComponent<MeshFilter>().mesh.subMeshCount);

		CameraHandler cameras = new GameObject("CameraHandler").AddComponent<CameraHandler>();
		Camera first = new GameObject("First").AddComponent<Camera>();
		Camera second = new GameObject("Second").AddComponent<Camera>();
		// Names map to cameras. Setting an existing name replaces its camera, one camera may sit
		// under two names, and an unknown name returns null.
		cameras.SetCamera("Main", first);
		cameras.SetCamera("Pins", first);
		cameras.SetCamera("Main", second);
		Assert.Same(second, cameras.GetCamera("Main"));
		Assert.Same(first, cameras.GetCamera("Pins"));
		Assert.Null(cameras.GetCamera("Other"));
	}
}
