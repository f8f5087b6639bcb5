// The scenes the game loads by name (SceneManager.LoadScene), each built in code by its builder.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("MainMenu", MenuScene.Build);
        Host.RegisterScene("Tutorial", LevelScenes.BuildTutorial);
        Host.RegisterScene("World1-1", LevelScenes.BuildWorld);
    }
}
