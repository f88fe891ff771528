// Stand-in for the Unity engine's scene loading: the host registers a builder for each scene by name.
namespace UnityEngine.SceneManagement;

public enum LoadSceneMode
{
    Single
}

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
    static string pending;
    static Scene active;

    public static Scene GetActiveScene() => active;

    public static void LoadScene(string sceneName) => pending = sceneName;

    /// <summary>
    /// The mode is ignored here; Unity also offers Additive loading.
    /// </summary>
    public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(sceneName);

    internal static void Apply()
    {
        if (pending == null)
        {
            return;
        }
        foreach (var o in PlayerLoop.objects)
        {
            o.destroyed = true;
        }
        PlayerLoop.objects.Clear();
        active = new Scene { name = pending };
        pending = null;
        builders[active.name]();
    }
}
