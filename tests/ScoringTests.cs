/*
 * Scoring is checked without scenes or physics: each test starts a fresh score keeper and plays
 * roll lists straight into a player's score data, advancing frames and chances as the game would,
 * then compares per-frame and total scores.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScoringTests
{
	static List<Pin> Rack()
	{
		List<Pin> pins = new List<Pin>();
		// Ten pins, each given a Rigidbody alongside its Pin, so any prefix of the list can stand
		// for the pins still standing.
		for (int i = 0; i < 10; i++)
		{
			GameObject go = new GameObject("Pin" + i);
			go.AddComponent<Rigidbody>();
			pins.Add(go.AddComponent<Pin>());
		}
		return pins;
	}

	/// <summary>Plays the rolls (pins knocked down) for a player as QuickStrikeHandler.CheckWhatToDoNext
	/// moves on: a new rack after a frame ends or a last-frame strike/spare, the standing pins kept otherwise.</summary>
	static PlayerScoreData Play(int player, params int[] rolls)
	{
		List<Pin> pins = Rack();
		PlayerScoreData data = ScoreKeeper.Instance.GetScoreDataForPlayer(player);
		int standing = 10;
		foreach (int roll in rolls)
		{
			Assert.False(data.IsGameOver());
			standing -= roll;
			// The first `standing` pins stand for those left up; after a first roll of 7, standing
			// is 3 and three pins are passed.
			eScoreState state = data.GetStateForRemainingPins(pins.GetRange(0, standing));
			bool last = data.IsLastFrame(), bonus = data.IsBonusActive();
			bool strikeOrSpare = state == eScoreState.Strike || state == eScoreState.Spare;
			// A first roll of 7 moves to chance 1 with 3 left; a 10 instead falls to the next
			// branch and starts a fresh frame and rack.
			if (!last && data._CurrentChanceNumber == 0 && state != eScoreState.Strike) data.IncrementChance();
			else if (!last) { data.IncrementFrame(); standing = 10; }
			else if (data._CurrentChanceNumber == 0 || (data._CurrentChanceNumber == 1 && bonus))
			{
				// In the last frame a strike or spare re-racks before the extra ball; any other
				// result keeps the standing pins.
				if (strikeOrSpare) standing = 10;
				data.IncrementChance();
			}
			else data.IncrementFrame();
		}
		// The roll list has to end the game exactly; a roll too many fails the check at the top of
		// the loop.
		Assert.True(data.IsGameOver());
		return data;
	}

	static int[] Frames(PlayerScoreData data) { return data._FrameScores.Select(f => f.GetFrameScore()).ToArray(); }

	static void NewGame(int players)
	{
		World.Reset();
		ScoreKeeper.Instance.ClearAllScores();
		ScoreKeeper.Instance.CreateWithNumberOfPlayers(players);
	}

	[Fact]
	public void StrikesAndSparesTakeTheirBonusRollsAndTheLastFrameItsBonusBalls()
	{
		NewGame(2);
		// The first frame, a strike followed by 7 and 3, scores 20; frame 9, a strike followed by
		// 10 and 7, scores 27.
		PlayerScoreData one = Play(0, 10, 7, 3, 9, 0, 10, 10, 0, 10, 4, 5, 0, 0, 10, 10, 7, 2);
		Assert.Equal(new[] { 20, 19, 9, 20, 20, 14, 9, 0, 27, 17 }, Frames(one));
		Assert.Equal(157, one.GetTotalScore());

		PlayerScoreData two = Play(1, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 5, 5, 6, 4, 10);
		Assert.Equal(new[] { 3, 3, 3, 3, 3, 3, 3, 3, 16, 10 }, Frames(two));
		Assert.Equal(60, two.GetTotalScore());
	}

	[Fact]
	public void APerfectGameScores300AndAGameOfMissesNothing()
	{
		NewGame(2);
		PlayerScoreData perfect = Play(0, Enumerable.Repeat(10, 12).ToArray());
		Assert.Equal(new[] { 30, 30, 30, 30, 30, 30, 30, 30, 30, 20 }, Frames(perfect));
		Assert.Equal(300, perfect.GetTotalScore());

		PlayerScoreData misses = Play(1, new int[20]);
		Assert.Equal(new int[10], Frames(misses));
		Assert.Equal(0, misses.GetTotalScore());
	}
}
