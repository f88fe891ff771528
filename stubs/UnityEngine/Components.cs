// Stand-in for the Unity engine: sound, animation, resources, input, camera and 2D physics, with only what Tektak calls.
namespace UnityEngine;

public class AudioSource : Component
{
    public int plays;

    public bool isPlaying { get; private set; }

    public void Play()
    {
        isPlaying = true;
        plays++;
    }

    public void Stop() => isPlaying = false;
}

public static class AudioListener
{
    public static float volume = 1;
}

public class Animator : Component
{
    public List<string> triggers { get; } = new List<string>();
    public Dictionary<string, bool> bools { get; } = new Dictionary<string, bool>();

    public void SetBool(string name, bool value) => bools[name] = value;

    public void SetTrigger(string name) => triggers.Add(name);
}

public class TextAsset : Object
{
    public TextAsset(byte[] bytes) => this.bytes = bytes;

    public byte[] bytes { get; }
}

public static class Resources
{
    /// <summary>
    /// Only .txt files under Assets/Resources beside the program load, and only as TextAsset, so
    /// any other T gives null, unlike Unity.
    /// </summary>
    public static T Load<T>(string path) where T : Object
    {
        var file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".txt");
        return File.Exists(file) ? new TextAsset(File.ReadAllBytes(file)) as T : null;
    }
}

public static class Input
{
    internal static bool mouseUp;

    public static Vector3 mousePosition { get; internal set; }

    public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
}

public class Camera : Component
{
    public float orthographicSize = 5;
    public int pixelWidth = 540;
    public int pixelHeight = 960;

    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

    float unit => 2 * orthographicSize / pixelHeight;

    public Ray ScreenPointToRay(Vector3 p)
    {
        var c = transform.position;
        return new Ray(new Vector3(c.x + (p.x - pixelWidth / 2f) * unit, c.y + (p.y - pixelHeight / 2f) * unit, c.z), new Vector3(0, 0, 1));
    }

    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        var c = transform.position;
        return new Vector3((p.x - c.x) / unit + pixelWidth / 2f, (p.y - c.y) / unit + pixelHeight / 2f, p.z - c.z);
    }
}

public class Collider2D : Component
{
    internal bool Contains(Vector3 p)
    {
        var c = transform.position;
        var s = transform.localScale;
        return Math.Abs(p.x - c.x) <= s.x / 2 && Math.Abs(p.y - c.y) <= s.y / 2;
    }
}

public struct RaycastHit2D
{
    public Collider2D collider;

    public static implicit operator bool(RaycastHit2D hit) => hit.collider;
}

public static class Physics2D
{
    /// <summary>
    /// Checks only the ray's origin and returns the first collider in object order, not the nearest
    /// along the ray as in Unity.
    /// </summary>
    public static RaycastHit2D GetRayIntersection(Ray ray, float distance)
    {
        var hit = Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.Contains(ray.origin) && c.transform.position.z - ray.origin.z <= distance);
        return new RaycastHit2D { collider = hit };
    }
}
