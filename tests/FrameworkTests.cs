/*
 * Runs CAction trees through CSharedActionsHandler and counts engine ticks to check order, timing,
 * callbacks, repeats, skipping, stopping and time modes. Run wraps an action in an Update-mode
 * CActionSet and starts it at once. Log records a string when the sequence reaches its CCallFunc.
 * Worked times below count 30 ticks to a second.
 */
using System.Collections.Generic;
using CAnimationFramework.CAction;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
	static void Ticks(int n) { for (int i = 0; i < n; i++) Engine.Step(World.Frame); }

	static CActionSet Run(CAction action, System.Action callBack, eActionTimeMode mode = eActionTimeMode.FPSDependant)
	{
		CActionSet set = CActionSet.CreateWithMainAction(action, callBack, eActionUpdateMode.Update, mode);
		CSharedActionsHandler.Instance.RunActionSet(set);
		return set;
	}

	static CCallFunc Log(List<string> log, string s) { return CCallFunc.CallBackWith(() => log.Add(s)); }

	[Fact]
	public void SequenceRunsInOrderAndCallsBackOnceAfterItsSpawnsLongestAction()
	{
		World.Reset();
		Transform a = new GameObject("A").transform, b = new GameObject("B").transform;
		List<string> log = new List<string>();
		Run(CSequence.SequenceWithActions(Log(log, "a"),
			CSpawnAction.SpawnWithActions(CMoveTo.Move(a, new Vector3(1, 0, 0), 1f), CMoveTo.Move(b, new Vector3(0, 2, 0), 2f)),
			Log(log, "b"), CDelayTime.Delay(0.5f), Log(log, "c")), () => log.Add("end"));
		// The first CCallFunc runs inside RunActionSet, before any tick.
		Assert.Equal(new[] { "a" }, log);

		// 45 ticks = 1.5 s. A's 1 s move is done and B's 2 s move is at 1.5, so "b" is still
		// waiting for the longer spawned move.
		Ticks(45);
		Assert.Equal(1f, a.localPosition.x);
		Assert.Equal(1.5f, b.localPosition.y, 3);
		Assert.Equal(new[] { "a" }, log);

		// 70 ticks ≈ 2.33 s. The spawn ended at 2 s, so "b" is logged, but the 0.5 s delay runs
		// until 2.5 s.
		Ticks(25);
		Assert.Equal(2f, b.localPosition.y);
		Assert.Equal(new[] { "a", "b" }, log);

		// 120 ticks = 4 s. The set's callback follows the last step once.
		Ticks(50);
		Assert.Equal(new[] { "a", "b", "c", "end" }, log);
	}

	[Fact]
	public void RepeatsEndlessOrOnceAndSkipPlaysOutWhatIsLeft()
	{
		World.Reset();
		int endless = 0, once = 0, endlessEnds = 0, onceEnds = 0;
		CActionSet endlessSet = Run(CRepeat.Repeat(CSequence.SequenceWithActions(CDelayTime.Delay(0.5f), CCallFunc.CallBackWith(() => endless++)), -1), () => endlessEnds++);
		Run(CRepeat.Repeat(CSequence.SequenceWithActions(CDelayTime.Delay(0.5f), CCallFunc.CallBackWith(() => once++)), 0), () => onceEnds++);
		// 100 ticks ≈ 3.33 s holds six whole 0.5 s passes. A count of 0 still runs the action once
		// and then ends, while -1 never ends.
		Ticks(100);
		Assert.Equal(6, endless);
		Assert.Equal(0, endlessEnds);
		Assert.Equal(1, once);
		Assert.Equal(1, onceEnds);

		// An endless repeat skipped mid-pass ends that pass, its CCallFunc included.
		endlessSet.Skip();
		Assert.Equal(7, endless);
		Assert.Equal(1, endlessEnds);

		Transform t = new GameObject("T").transform;
		List<string> log = new List<string>();
		CActionSet set = Run(CSequence.SequenceWithActions(CMoveTo.Move(t, new Vector3(5, 0, 0), 2f),
			Log(log, "a"), CDelayTime.Delay(1f), Log(log, "b")), () => log.Add("end"));
		// 15 ticks = 0.5 s into the 2 s move. Skip jumps the move to its end and runs every
		// remaining step, delay included, at once.
		Ticks(15);
		set.Skip();
		Assert.Equal(5f, t.localPosition.x);
		Assert.Equal(new[] { "a", "b", "end" }, log);
		// Nothing runs again after a skip, and the endless set skipped earlier stays at 7.
		Ticks(60);
		Assert.Equal(new[] { "a", "b", "end" }, log);
		Assert.Equal(7, endless);
	}

	[Fact]
	public void TimeModesAndAStoppedSetThatCallsNothingBack()
	{
		World.Reset();
		Transform menu = new GameObject("Menu").transform, game = new GameObject("Game").transform;
		Run(CMoveTo.Move(menu, new Vector3(1, 0, 0), 1f), null, eActionTimeMode.FPSIndependant);
		Run(CMoveTo.Move(game, new Vector3(1, 0, 0), 1f), null);
		// With timeScale 0 the FPSIndependant move still advances, 15 ticks giving 0.5, while the
		// FPSDependant move stands still.
		Time.timeScale = 0f;
		Ticks(15);
		Assert.Equal(0.5f, menu.localPosition.x, 3);
		Assert.Equal(0f, game.localPosition.x);

		// Unpaused, FPSDependant gains one 1/30 s animation frame per tick whatever the frame's length.
		Time.timeScale = 1f;
		for (int i = 0; i < 3; i++) Engine.Step(0.1f);
		// Three 0.1 s steps add 0.3 to the independent move and 3 × 1/30 = 0.1 to the dependent
		// one.
		Assert.Equal(0.8f, menu.localPosition.x, 3);
		Assert.Equal(0.1f, game.localPosition.x, 3);

		List<string> log = new List<string>();
		CActionSet set = Run(CSequence.SequenceWithActions(CDelayTime.Delay(0.5f), Log(log, "x")), () => log.Add("end"));
		Ticks(5);
		// The set is stopped 5 ticks into its 0.5 s delay. Neither the logged step nor the
		// callback runs, yet the set counts as ended.
		CSharedActionsHandler.Instance.StopActionSet(set);
		Ticks(30);
		Assert.Empty(log);
		Assert.True(set.IsEnded);
	}
}
