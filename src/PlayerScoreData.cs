/*
 * Keeps per-frame bowling scores for one player and turns each roll's remaining pins into a result
 * state. Strikes and spares mark their frame as owed later rolls, and each following roll is added
 * to the bonus of every earlier frame still owed one. The last frame's extra balls run with
 * _BonusActive set, and its third roll goes to _BonusScore. Callers feed GetStateForRemainingPins
 * one roll at a time and advance with IncrementChance and IncrementFrame.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerScoreFrame
{
	public int _ScoreChance1;
	public int _ScoreChance2;
	
	/// <summary>
	/// Pins added from later rolls, and the number of later rolls still owed: 2 after a strike, 1
	/// after a spare.
	/// </summary>
	int mScoreBonus;
	int mScorePending;
	
	public void Reset()
	{
		_ScoreChance1 = 0;
		_ScoreChance2 = 0;
		
		mScoreBonus = 0;
		
		mScorePending = 0;
	}
	
	/// <summary>
	/// Adds the roll to the bonus only while rolls are owed, and returns how many are still owed.
	/// Example: a strike owes 2; rolls of 7 then 2 add 9 and leave 0, so the frame scores 19.
	/// </summary>
	public int AssignPendingScore(int score)
	{
		if(mScorePending > 0)
		{
			mScorePending -= 1;
			mScoreBonus += score;
		}
		
		return mScorePending;
	}
	
	public void SetNumberScoresPending(int number)
	{
		mScorePending = number;
	}
	
	public int GetFrameScore()
	{
		return _ScoreChance1 + _ScoreChance2 + mScoreBonus;
	}
}


[System.Serializable]
public class PlayerScoreData
{
	public string _PlayerName = "Player";
	/// <summary>
	/// Replaced in the constructor with one entry per frame.
	/// </summary>
	public PlayerScoreFrame[] _FrameScores = new PlayerScoreFrame[10];

	public int _TotalFrameNumber;
	
	public int _CurrentFrameNumber;
	public int _CurrentChanceNumber;
	
	public int _BonusScore;
	public int _TotalScore;
	/// <summary>
	/// Pins standing before the next roll; the second roll's knocked pins are counted against it.
	/// </summary>
	public int _PreviousRemainingPins;
	
	public bool _BonusActive;
	
	Vector2 mScoreSheetSize = new Vector2 (10, 2);
	
	bool mbLastFrame;
	bool mbGameOver;
	
	int miTotalPins  = 10;		
	
	public PlayerScoreData(int numberOfFrames)
	{
		_TotalFrameNumber = numberOfFrames;
		_FrameScores = new PlayerScoreFrame[numberOfFrames];
		mScoreSheetSize = new Vector2(numberOfFrames, 2);
		ResetScores();
	}	
	
	/// <summary>
	/// Builds a fresh PlayerScoreFrame for every slot, so the array must already be sized, as the
	/// constructor does.
	/// </summary>
	void ResetScores ()
	{
		_TotalScore = 0;
		_CurrentFrameNumber = 0;
		_CurrentChanceNumber = 0;
		_BonusScore = 0;

		for(int i = 0; i<_FrameScores.Length;i++)
		{
			_FrameScores[i] = new PlayerScoreFrame();
			_FrameScores[i].Reset();
		}
		
		_BonusActive = false;
		mbLastFrame = false;
		mbGameOver = false;
	}
	
	/// <summary>
	/// Offers the roll to every frame before tillFrameNumber. The current frame is excluded, so its
	/// own rolls never count as its bonus.
	/// </summary>
	int EvaluatePreviousPendingScore(int currentChanceScore, int tillFrameNumber)
	{
		int totalScore = 0;
		
		for(int i =0; i<tillFrameNumber;i++)
		{
			totalScore += _FrameScores[i].AssignPendingScore(currentChanceScore);
		}
		
		return totalScore;
	}
	
	public eScoreState GetStateForRemainingPins(List < Pin > remainingPins)
	{
		eScoreState eState = eScoreState.Miss;
		
		// Rules differ in the final frame: strikes and spares there owe nothing and switch on
		// _BonusActive instead.
		bool isLastFrame = (_CurrentFrameNumber == _TotalFrameNumber - 1);
		
		if(_CurrentChanceNumber == 0)
		{
			// The first roll always faces a full rack of miTotalPins.
			int downedPins = miTotalPins - remainingPins.Count;
			
			_PreviousRemainingPins = remainingPins.Count;
		
			_FrameScores[_CurrentFrameNumber]._ScoreChance1 = downedPins;
			EvaluatePreviousPendingScore(downedPins,_CurrentFrameNumber);
			
			if(downedPins == miTotalPins)
			{
				eState = eScoreState.Strike;
				
				//Not Last Frame and Bonus Inactive
				
				if(isLastFrame == false && _BonusActive == false)
				{
					_FrameScores[_CurrentFrameNumber].SetNumberScoresPending(2);			
				}
				else
				{
					// Final-frame strike: the rack resets, so the second roll counts against all
					// 10 again.
					_PreviousRemainingPins = miTotalPins;
					_BonusActive = true;
				}
			}
			else if(downedPins > 0)
			{
				if(IsSplit(remainingPins))
				{
					eState = eScoreState.Split;
				}
				else
				{
					eState = eScoreState.Hit;
				}
			}
			else
			{
				eState = eScoreState.Miss;
			}
		}
		else if(_CurrentChanceNumber == 1)
		{
			// Counts against what the first roll left. After a first-roll miss that is 10, so
			// knocking all 10 here is a spare.
			int downedPins = _PreviousRemainingPins - remainingPins.Count;
			_FrameScores[_CurrentFrameNumber]._ScoreChance2 = downedPins;
			
			EvaluatePreviousPendingScore(downedPins,_CurrentFrameNumber);
			
			if(downedPins == miTotalPins)
			{
				if(isLastFrame == false && _BonusActive == false)
				{
					eState = eScoreState.Spare;
					_FrameScores[_CurrentFrameNumber].SetNumberScoresPending(1);			
				}
				else
				{
					eState = eScoreState.Strike;
					_PreviousRemainingPins = 0;
					_BonusActive = true;
				}
			}
			else if(downedPins > 0)
			{
				if(IsSplit(remainingPins))
				{
					eState = eScoreState.Split;
				}
				else
				{
					eState = eScoreState.Hit;
				}
				
				// A total of 10 across both rolls is a spare. In the final frame it is reported as
				// Strike and turns on _BonusActive.
				if((_FrameScores[_CurrentFrameNumber]._ScoreChance1 + _FrameScores[_CurrentFrameNumber]._ScoreChance2) == miTotalPins)
				{
					if(isLastFrame == false && _BonusActive == false)
					{
						eState = eScoreState.Spare;
						
						_PreviousRemainingPins = 0;
	 					_FrameScores[_CurrentFrameNumber].SetNumberScoresPending(1);			
					}
					else
					{
						eState = eScoreState.Strike;
						_PreviousRemainingPins = 0;						
						_BonusActive = true;
					}
				}
				else
				{
					_PreviousRemainingPins = 0;
				}
			}
			else
			{
				_PreviousRemainingPins = remainingPins.Count;
				eState = eScoreState.Miss;
				if(isLastFrame == false && _BonusActive == false)
				{
					_PreviousRemainingPins = remainingPins.Count;
				}
				else
				{
					_PreviousRemainingPins = 0;
				}
			}
		}
		else if(_CurrentChanceNumber == 2)		//Only For last Frame for Remaining Pins
		{
			// Third roll in the last frame counts from the rack it is rolled at (a full one, or the
			// pins left by a strike and a lesser second roll) and goes to _BonusScore, outside the
			// frame array.
			int downedPins = miTotalPins - remainingPins.Count;
			if(_FrameScores[_CurrentFrameNumber]._ScoreChance1 == miTotalPins && _FrameScores[_CurrentFrameNumber]._ScoreChance2 < miTotalPins)
			{
				downedPins -= _FrameScores[_CurrentFrameNumber]._ScoreChance2;
			}
			_BonusScore = downedPins;
				
			EvaluatePreviousPendingScore(downedPins,_CurrentFrameNumber);
			
			if(downedPins == miTotalPins)
			{
 				eState = eScoreState.Strike;
			}
			else if(downedPins > 0)
			{
				eState = eScoreState.Hit;
				
				if(IsSplit(remainingPins))
				{
					eState = eScoreState.Split;
				}
			}
			else
			{
				eState = eScoreState.Miss;
			}
		}

		return eState;
	}
	
	bool IsSplit(List < Pin> remainingPins)
	{
		return false;
	}
	
	public bool IsBonusActive()
	{
		return _BonusActive;
	}
	
	/// <summary>
	/// Sums every frame, including bonuses only partly collected so far, plus the third-roll
	/// _BonusScore.
	/// </summary>
	public int GetTotalScore()
	{
		int score = 0;
	
		for(int i = 0;i<_FrameScores.Length;i++)
		{
			score += _FrameScores[i].GetFrameScore();
		}
		
		score += _BonusScore;
	
		return score;
	}
	
	/// <summary>
	/// Starts a new frame at chance 0. With 10 frames, moving to index 9 sets the last-frame flag
	/// and moving to 10 sets game over.
	/// </summary>
	public void IncrementFrame()
	{
		_CurrentFrameNumber += 1;
		_PreviousRemainingPins = 0;
		
		_CurrentChanceNumber = 0;
		if(_CurrentFrameNumber == mScoreSheetSize.x - 1)
		{
			mbLastFrame = true;
		}
		
		if(_CurrentFrameNumber >= mScoreSheetSize.x)
		{
			mbGameOver = true;
		}
	}
	
	public void IncrementChance()
	{
		_CurrentChanceNumber += 1;
	}
	
	public bool IsLastFrame()
	{
		return mbLastFrame;
	}
	
	public bool IsGameOver()
	{
		return mbGameOver;
	}
	
}
