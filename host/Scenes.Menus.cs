using UnityEngine;

public static partial class Scenes
{
    static void Init()
    {
        GameObject canvas = SceneBuilder.Object("Canvas");
        InitRewards(canvas);
    }

    static void Splash()
    {
    }

    static void Permission()
    {
    }

    static void MainMenu()
    {
        GameObject canvas = SceneBuilder.Object("Canvas");
        MainMenuRewards(canvas, null);
    }
}
