using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Init's part for the daily reward, the store's IAP manager and the power-up data.
    /// </summary>
    static void InitRewards(GameObject canvas)
    {
    }

    /// <summary>
    /// MainMenu's part for the store, the missions panel and GameMissionManager.
    /// </summary>
    static void MainMenuRewards(GameObject canvas, MainMenuScript menu)
    {
    }
}
