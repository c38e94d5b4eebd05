/// <summary>
/// Result codes of the arena (leitai) replies: OK is success, OUT the opponent did not show up,
/// ARENA_LUNKONG a bye in the match-up.
/// </summary>
public enum MessageResult
{
	OK = 0,
	OUT = 1,
	ARENA_LUNKONG = 2,
}
