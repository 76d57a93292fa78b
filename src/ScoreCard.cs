/*
 * Fills a ten-pin style score sheet for one player in TextMesh fields. UpdateScoresWith clears
 * every field, then walks the frames up to the current one. It turns each chance into a symbol,
 * where "-" is zero, "x" is a strike, "/" is a spare, and any other value shows the pin count. It
 * also adds a running total under each finished frame. Each frame uses two chance slots, at 2*i
 * and 2*i+1. The last element of the chance array holds the bonus ball. A frame still in progress
 * shows "-" in place of its total.
 */
using UnityEngine;

public class ScoreCard : MonoBehaviour 
{
	public TextMesh _PlayerName;
	public TextMesh _PlayerNumber;
	public TextMesh[] _FrameScoreTextArray;
	public TextMesh[] _ChanceScoreTextArray;
	public PlayerScoreData _Data;

	/// <summary>
	/// Running total as of the last frame written by UpdateScoresWith.
	/// </summary>
	public int _FinalScore;

	public void UpdateScoresWith(PlayerScoreData scoreData, int playerNumber)
	{
		ResetAllText();
	
		_Data = scoreData;
		if(_PlayerName!=null)
			_PlayerName.text=scoreData._PlayerName;

		if(_PlayerNumber!=null)
			_PlayerNumber.text=(playerNumber+1).ToString();

		int frameCount=scoreData._FrameScores.Length;

		int finalScore=0;
		for(int frameIndex=0;frameIndex<frameCount;frameIndex++)
		{
			//each frame contains 2 chances
			int chanceTextIndex1=(frameIndex*2);
			int chanceTextIndex2=(frameIndex*2+1);

			int chance1=scoreData._FrameScores[frameIndex]._ScoreChance1;
			int chance2=scoreData._FrameScores[frameIndex]._ScoreChance2;
			int bonusChance=scoreData._BonusScore;

			string scoreT1=string.Empty;
			string scoreT2=string.Empty;
			string scoreTB=string.Empty;
			string scoreFrame=string.Empty;
			
			bool isCurrentFrame=(frameIndex==scoreData._CurrentFrameNumber);
			bool isLastFrame=(frameIndex==frameCount-1);
			int currentFrameScore=scoreData._FrameScores[frameIndex].GetFrameScore();

			// Frames after the current one are skipped, so they keep the blank text set by
			// ResetAllText.
			if(frameIndex>scoreData._CurrentFrameNumber)
				continue;
			else if(isLastFrame==true)
			{//------------------LAST FRAME
				if(isCurrentFrame==true)
				{
					// A chance is shown only once the current chance number has passed it.
					if(scoreData._CurrentChanceNumber>0)
					{//Set first chanceText
						scoreT1=chance1.ToString();
						if(chance1==0)
						{
							scoreT1="-";
						}
						else if(chance1==10)
						{
							scoreT1="x";
						}
					}
					
					if(scoreData._CurrentChanceNumber>1)
					{//Set second chanceText
						scoreT2=chance2.ToString();
						if(chance2==0)
						{
							scoreT2="-";
						}
						else if(chance1==10 && chance2==10)
						{
							scoreT2="x";
						}
						else if(chance1+chance2==10)
						{//Spare
							scoreT2="/";
						}
					}
					scoreFrame="-";
				}
				else
				{//SHOW STRIKE SPARE OR ACTUAL SCORE
					scoreT1=chance1.ToString();
					if(chance1==0)
					{
						scoreT1="-";
					}
					else if(chance1==10)
					{
						scoreT1="x";
					}
	
					scoreT2=chance2.ToString();
					if(chance2==0)
					{
						scoreT2="-";
					}
					else if(chance1==10 && chance2==10)
					{
						scoreT2="x";
					}
					else if(chance1+chance2==10)
					{//Spare
						scoreT2="/";
					}
					
					scoreTB=bonusChance.ToString();
					if(bonusChance==0)
					{
						// A zero bonus shows "-" only when the bonus ball is active; otherwise the
						// slot stays blank.
						if(scoreData.IsBonusActive()==true)
							scoreTB="-";
						else
							scoreTB=string.Empty;
					}
					else if(bonusChance==10)
					{
						scoreTB="x";
					}
						

					// The last finished frame adds the bonus pins on top of its frame score. With
					// a running total of 120, a frame score of 20 and a bonus of 10, the total
					// becomes 150.
					finalScore+=currentFrameScore+bonusChance;
					
					scoreFrame=finalScore.ToString();
					
				}
			}
			else if(isCurrentFrame==true)
			{//---------------------CURRENT FRAME
				if(scoreData._CurrentChanceNumber>0)
				{//Set first chanceText
					scoreT1=chance1.ToString();
					if(chance1==0)
					{
						scoreT1="-";
					}
					else if(chance1==10)
					{
						// Outside the last frame a strike is drawn in the second slot and the
						// first slot is left empty.
						scoreT1=string.Empty;
						scoreT2="x";
					}
				}
				
				scoreFrame="-";
			}
			else
			{//--------------OTHER FRAMES
				scoreT1=chance1.ToString();
				if(chance1==10)
				{
					scoreT1=string.Empty;
					scoreT2="x";
				}
				else
				{	
					if(chance1==0)
					{
						scoreT1="-";
					}
					
					scoreT2=chance2.ToString();
					if(chance2==0)
					{
						scoreT2="-";
					}
					else if(chance1+chance2==10)
					{//Spare
						scoreT2="/";
					}
				}
				
				finalScore+=currentFrameScore;
				
				scoreFrame=finalScore.ToString();
				
			}

			SetChanceScore(chanceTextIndex1,scoreT1);
			SetChanceScore(chanceTextIndex2,scoreT2);
			// This runs every frame, and scoreTB is empty everywhere except a finished last frame,
			// so only that frame leaves bonus text showing.
			SetBonusScore(scoreTB);
			SetFrameScore(frameIndex,scoreFrame);

			_FinalScore=finalScore;

		}
		
	}
	
	public void SetChanceScore(int chanceNumber, string text)
	{
		_ChanceScoreTextArray[chanceNumber].text=text;
	}
	
	public void SetFrameScore(int frameNumber, string text)
	{
		_FrameScoreTextArray[frameNumber].text=text;
	}

	public void SetBonusScore(string text)
	{
		// The bonus writes to the final element, so it stays apart from the frame slots only when
		// the array is longer than twice the frame count.
		_ChanceScoreTextArray[_ChanceScoreTextArray.Length-1].text=text;
	}

	public void ResetAllText()
	{
		// Always clears 10 frames whatever the data holds, so the frame array needs at least 10
		// entries and the chance array at least 20.
		int frameCount=10;

		for(int i=0;i<frameCount;i++)
		{
			int chanceTextIndex1=(i*2);
			int chanceTextIndex2=(i*2+1);

			SetChanceScore(chanceTextIndex1,string.Empty);
			SetChanceScore(chanceTextIndex2,string.Empty);

			SetFrameScore(i,string.Empty);
		}
		SetBonusScore(string.Empty);
	}
}
