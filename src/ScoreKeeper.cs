/*
 * Shares one list of score sheets for the whole game through a lazily created Instance.
 * CreateWithNumberOfPlayers appends one sheet per player, each of Common.TotalFramesInGame frames.
 * _CurrentPlayer picks the sheet GetScoreDataForCurrentPlayer returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreKeeper 
{
	public int _CurrentPlayer;
	public int _NumberOfPlayers;
	
	List < PlayerScoreData > _PlayerScoreData = new List <PlayerScoreData>();
	
	static ScoreKeeper _Instance;
	
	public ScoreKeeper()
	{
		_NumberOfPlayers = 1;
	}
	
	public static ScoreKeeper Instance
	{
		get
		{
			if(_Instance == null)
				_Instance = new ScoreKeeper();
			
			return _Instance;
		}
	}
	
	/// <summary>
	/// Appends to any existing sheets, so call ClearAllScores first, or older sheets keep the low
	/// indices.
	/// </summary>
	public void CreateWithNumberOfPlayers(int numberOfPlayers)
	{
		_NumberOfPlayers = numberOfPlayers;
		
		for(int i = 0; i<_NumberOfPlayers;i++)
		{
			PlayerScoreData playerScoreData = new PlayerScoreData(Common.TotalFramesInGame);
			_PlayerScoreData.Add(playerScoreData);
		}
	}
	
	public PlayerScoreData GetScoreDataForCurrentPlayer()
	{
		return GetScoreDataForPlayer(_CurrentPlayer);
	}
	
	public PlayerScoreData GetScoreDataForPlayer(int playerNumber)
	{
		return _PlayerScoreData[playerNumber];
	}
	
	public void SetPlayerDetailsForPlayer(Player player, int playerNumber)
	{
		PlayerScoreData playerScoreData = _PlayerScoreData[playerNumber];
		playerScoreData._PlayerName = player._PlayerName;
	}
	
	public void ClearAllScores()
	{
		_PlayerScoreData.Clear();
	}

}
