// Stand-in for the Unity engine's UI components, with only what Tektak calls.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}

public class Slider : Component
{
    public float value;
}

public class Image : Component
{
    public Color color = Color.white;
}

/// <summary>
/// No onClick here, unlike Unity's Button.
/// </summary>
public class Button : Component
{
}
