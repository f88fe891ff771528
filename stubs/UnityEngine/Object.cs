// Stand-in for the Unity engine: objects, components and game objects, with only what Tektak calls.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

    /// <summary>
    /// Copies only public fields, remapping references to the original's own components, and no
    /// children, whereas Unity clones serialized private fields and the whole hierarchy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.SetActive(original.activeSelf);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.transform.localScale = original.transform.localScale;
        var map = new Dictionary<object, object> { [original] = copy };
        foreach (var c in original.components)
        {
            map[c] = copy.AddComponent(c.GetType());
        }
        foreach (var c in original.components)
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var v = f.GetValue(c);
                f.SetValue(map[c], v != null && map.TryGetValue(v, out var mapped) ? mapped : v);
            }
        }
        return copy;
    }

    /// <summary>
    /// Takes effect at once here; Unity delays destruction until after the current frame's update.
    /// </summary>
    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
        PlayerLoop.objects.Remove(obj as GameObject);
    }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
        return PlayerLoop.objects.Where(o => o.activeSelf).SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();
    }

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => PlayerLoop.Start(this, routine);
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    public string tag = "Untagged";

    public GameObject(string name)
    {
        this.name = name;
        PlayerLoop.objects.Add(this);
    }

    public Transform transform { get; } = new Transform();
    public bool activeSelf { get; private set; } = true;
    internal bool live => activeSelf && PlayerLoop.objects.Contains(this);

    public static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        PlayerLoop.objects.Remove(prefab);
        return prefab;
    }

    public static GameObject FindGameObjectWithTag(string tag) => PlayerLoop.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        var c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Transform
{
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Quaternion rotation;
}
