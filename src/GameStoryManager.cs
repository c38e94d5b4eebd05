/// <summary>
/// 剧情管理: Control builds it; the story dialogs themselves are GameStoryGUI's.
/// </summary>
public class GameStoryManager
{
}
