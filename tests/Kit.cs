/*
 * Gives every test a fresh run: NewRun points GAME_DATA_PATH at a new or given folder, resets
 * Host, seeds Unity's random generator and calls JetpackXmlManager's private StartRun, so passing
 * an earlier folder back reopens its saves. Tests run one at a time because this state is
 * process-wide.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Test helpers: each test starts a new run of the app on its own save folder.
public static class Kit
{
    static Kit()
    {
        // The variable is set before JetpackXmlManager's static constructor is forced to run, so
        // that constructor already sees a per-process folder.
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "jetpack-tests", "boot-" + Environment.ProcessId));
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(JetpackXmlManager).TypeHandle);
    }

    public static string NewRun(string dataDir = null)
    {
        dataDir ??= System.IO.Path.Combine(System.IO.Path.GetTempPath(), "jetpack-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataDir);
        Host.Reset();
        UnityEngine.Random.InitState(1);
        typeof(JetpackXmlManager).GetMethod("StartRun", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
        SmartLocalization.LanguageManager.Instance.ChangeLanguage("en");
        Scenes.Register();
        return dataDir;
    }

    public static GameObject Make(string name, Transform parent = null, params Type[] types)
    {
        var g = new GameObject(name, types);
        if (parent != null) g.transform.SetParent(parent);
        return g;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component => Make(name, parent).AddComponent<T>();

    public static T Load<T>(string scene) where T : UnityEngine.Object
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        // LoadScene only takes effect on the next frame, so one frame runs before searching.
        Host.RunFrames(1);
        return UnityEngine.Object.FindObjectOfType<T>();
    }
}
