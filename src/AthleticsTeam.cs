/// <summary>
/// Plain data record for one arena team: identity, experience, win and loss counts, leader, match
/// flag, weekly points and members.
/// </summary>
public class AthleticsTeam
{
    public long teamID;
    public string teamName;
    public int teamExp;
    public int team_winCount;
    public int team_loseCount;
    public int create_roleID;
    public int leader_id;
    public int team_currentWinCount;
    public int team_currentTotalCount;
    public byte matchFlag;
    public int week_jifen;
    public Member[] teamMembers;
}
