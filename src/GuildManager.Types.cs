/// <summary>
/// Ids (GUIDef) of the windows GuildManager finds or closes.
/// </summary>
public static class GUITag
{
	public const int tagQuestionGUI = GUIDef.GUI_QuestionGUI;
	public const int tagGuildMainGUI = GUIDef.GUI_GuildMainGUI;
	public const int tagBattleConfigGUI = GUIDef.GUI_BattleConfigGUI;
	public const int tagGuildMatchGUI = GUIDef.GUI_MatchTreeGUI;
}
