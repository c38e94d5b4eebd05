/// <summary>
/// GuildMatchObject only holds match data. GuildMatchEvent resets GuildManager.DragonTigerMatch
/// before requesting fresh match info on open, opens a GuildBetGUI bound to itself for bets, and
/// sends reward pickup through GuildManager.
/// </summary>
public class GuildMatchObject : MatchObjectBase
{
    public int force;
    public int server_id;
    public string server_name;
    public int leader_id;
    public string leader_name;
    public byte leader_profession;
}

public class GuildMatchEvent : MatchEvent
{
    public override void OnOpenGUI()
    {
        GuildManager.DragonTigerMatch.Reset();
        GuildManager.GetGuildMatchInfo(true, null);
    }

    public override void OnCloseGUI()
    {
    }

    public override void OnClickBetButton()
    {
        Control.guiManager.OpenGUI(new GuildBetGUI(this));
    }

    public override void OnPickBetReward()
    {
        GuildManager.PickBetReward(true, null);
    }
}
