/// <summary>
/// App-wide flags: whether a game is running and whether sound is on.
/// </summary>
public static class AppSettings
{
    public static bool IsGameStarted;
    public static bool IsSoundEnabled;
}
