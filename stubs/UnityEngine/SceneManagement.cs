// Stand-in for Unity: scenes, loaded at the end of the frame.
using System;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    static Scene active;
    static string pending;
    /// <summary>
    /// Unlike Unity's sceneLoaded event, this is a plain field called with only the scene name.
    /// </summary>
    public static Action<string> sceneLoaded;

    public static Scene GetActiveScene() => active;

    public static void LoadScene(string sceneName) => pending = sceneName;

    public static void Apply()
    {
        if (pending != null)
        {
            active.name = pending;
            pending = null;
            Engine.objects.Clear();
            sceneLoaded(active.name);
        }
    }
}
