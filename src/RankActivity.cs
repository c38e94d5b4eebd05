using System.Collections.Generic;

/// <summary>
/// 排行活动: a ranking event, its rewards by rank range and the player's standing.
/// </summary>
public class RankActivity
{
	public int id;
	public short type;
	public string name;
	public string desc;
	public string rule;
	public string time;
	public List<RankReward> reward = new List<RankReward>();
	public int player_rank;
	public bool collected_reward;
}

public class RankReward
{
	public short min_rank;
	public short max_rank;
	public List<Reward> rewards = new List<Reward>();
}
