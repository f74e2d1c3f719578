/// <summary>
/// Leaderboards (keys of Const.IOSLeaderboards).
/// </summary>
public enum LeaderBoardType
{
    green,
    red,
    brown,
    black,
    total
}
