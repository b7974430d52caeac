/// <summary>
/// The kind of reward a mission set gives; its quantity is paid in carrots.
/// </summary>
public enum eReward
{
    NONE
}
