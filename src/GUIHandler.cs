using System;

/// <summary>
/// The mini game's hooks: it subscribes to be paused (true) or resumed (false) and to quit, and
/// says whether the player paid to play it. The mini game itself is not part of this code.
/// </summary>
public static class GUIHandler
{
    public static Action<bool> OnPauseMiniGame;
    public static Action OnQuitMiniGame;
    public static bool hasPaidMoney;
}
