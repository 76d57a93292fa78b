/*
 * Creates players through Player.Create and keeps them in creation order, so GetPlayerNumber's
 * index follows CreatePlayer calls. RemoveAllPlayers destroys their objects and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour 
{
	List < Player > _Players = new List<Player>();
	int mTotalPlayers = 0;
	
	public GameObject _BallSpotLight;		
	
	public Player CreatePlayer(string playerName, Vector3 position, int playerType, int ballType, bool isAI)
	{
		Player player = Player.Create(playerName, position,playerType,ballType,isAI);
		_Players.Add(player);
		mTotalPlayers += 1;
		
		return player;
	}
	
	public void RemoveAllPlayers()
	{
		for(int i = 0; i<_Players.Count;i++)
		{
			Destroy(_Players[i].gameObject);
		}
		
		_Players.Clear();
	}
	
	
	public Player GetPlayerNumber(int pPlayer)
	{
		return _Players[pPlayer];
	}
	
}
