using UnityEngine;

/// <summary>
/// Monster track.
/// </summary>
public class MonsterTrack
{

    public int id;
    public int guanqiaId;
    public string monsterName;
    public Vector3 position;
	
}
