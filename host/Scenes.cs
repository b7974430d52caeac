using UnityEngine;

/// <summary>
/// A builder for each scene the game loads: Init (first), Splash, Permission, MainMenu, Tutorial, and Mesa4 and
/// Mesa3, the same level.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        PlayerLoop.sceneBuilders["Init"] = Init;
        PlayerLoop.sceneBuilders["Splash"] = Splash;
        PlayerLoop.sceneBuilders["Permission"] = Permission;
        PlayerLoop.sceneBuilders["MainMenu"] = MainMenu;
        PlayerLoop.sceneBuilders["Tutorial"] = Tutorial;
        PlayerLoop.sceneBuilders["Mesa4"] = Mesa4;
        PlayerLoop.sceneBuilders["Mesa3"] = Mesa4;
    }
}
