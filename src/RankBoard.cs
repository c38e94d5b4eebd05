using System.Collections.Generic;

/// <summary>
/// 排行榜: a group of boards under one tab.
/// </summary>
public class RankBoard
{
	public string name;
	public List<SubRankBoard> sub_rank_boards = new List<SubRankBoard>();
}

public class SubRankBoard
{
	public int id;
	public string name;
	public string desc;
	public List<string> col_names;
}

/// <summary>
/// 排行数据: one row of a board.
/// </summary>
public class RankData
{
	public int role_id;
	public string role_name;
	public byte role_camp;
	public byte role_profession;
	public int value;
	public int attach_value;
	public string attach_str;
}
