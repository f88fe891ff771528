// Stand-in for the Unity engine: the player loop that runs the scripts frame by frame on a simulated clock.
using System.Collections;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class PlayerLoop
{
    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public int frame;
        public double at;
    }

    internal static readonly List<GameObject> objects = new List<GameObject>();
    static readonly List<Routine> routines = new List<Routine>();
    static int frame;
    /// <summary>
    /// Time is frames divided by 60, a fixed step, unlike Unity, where time follows the real clock.
    /// </summary>
    static double time => frame / 60.0;

    public static void Frame()
    {
        frame++;
        var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (var b in behaviours)
        {
            if (!b.started && b.gameObject.live)
            {
                b.started = true;
                Call(b, "Start");
            }
        }
        foreach (var b in behaviours)
        {
            if (b.started && b.gameObject.live)
            {
                Call(b, "Update");
            }
        }
        foreach (var r in routines.ToList())
        {
            if (!r.owner.gameObject.live)
            {
                routines.Remove(r);
            }
            else if (r.frame < frame && r.at <= time)
            {
                Step(r);
            }
        }
        SceneManager.Apply();
    }

    public static void Click(Vector3 screenPoint)
    {
        Input.mousePosition = screenPoint;
        Input.mouseUp = true;
        Frame();
        Input.mouseUp = false;
    }

    public static void Run(float seconds)
    {
        for (int n = Math.Max(1, (int)Math.Round(seconds * 60)); n > 0; n--)
        {
            Frame();
        }
    }

    internal static void Start(MonoBehaviour owner, IEnumerator steps)
    {
        var r = new Routine { owner = owner, steps = steps };
        routines.Add(r);
        Step(r);
    }

    static void Step(Routine r)
    {
        r.frame = frame;
        if (r.steps.MoveNext())
        {
            r.at = r.steps.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }
        else
        {
            routines.Remove(r);
        }
    }

    static void Call(MonoBehaviour b, string method)
    {
        b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
