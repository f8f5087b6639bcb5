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

    // Blank art and silent clips stand in for the scenes' assets; prefabs are templates that outlive a scene.
    internal static Sprite Blank() => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
    internal static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);
    internal static UnityEngine.Audio.AudioMixerSnapshot Snap(string name) => new UnityEngine.Audio.AudioMixerSnapshot { name = name };
    internal static GameObject Prefab(GameObject g) { Host.MarkPrefab(g); return g; }
}
