/// <summary>
/// State of a team stage (CheckpointData.state): FubenManager.CheckTeamFubenState sets 0 once the
/// bound stage is cleared and 2 while it is locked.
/// </summary>
public enum EnumFubenState : byte
{
    CanEnter = 0,
    NotOpen = 2,
}
