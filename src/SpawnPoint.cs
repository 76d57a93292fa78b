/*
 * Holds two transforms whose positions are where players get created.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour 
{
    public Transform _PlayerPosition1;
    public Transform _PlayerPosition2;
}
