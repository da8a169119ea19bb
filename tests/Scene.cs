using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's scene, screen and input are static, as in Unity: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene on a 2560 x 1440 screen.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Clear();
        Screen.SetResolution(2560, 1440, true);
    }

    protected static RectTransform NewRect(string name, Transform parent)
    {
        RectTransform rect = new GameObject(name).AddComponent<RectTransform>();
        rect.SetParent(parent, false);
        return rect;
    }

    /// <summary>Sets a serialized private field, as a scene's data does before Awake.</summary>
    protected static void SetField(object target, string name, object value) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame(1 / 60f);
    }
}
