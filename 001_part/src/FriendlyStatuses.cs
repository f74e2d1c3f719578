/// <summary>
/// Side a pooled object belongs to.
/// </summary>
public enum FriendlyStatuses
{
    Player
}
