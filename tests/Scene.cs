using UnityEngine;
using Xunit;

// The engine's world is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a test's frames and builds what its scene needs beside Level1Scene: the player's capsule,
/// trigger areas and hidden objects.
/// </summary>
public static class Scene
{
    public static (int, int, int) Levels() => (EmotionSliderControl.fearLevel, EmotionSliderControl.angerLevel, EmotionSliderControl.happinessLevel);

    public static Transform Player(float x, float y = 0)
    {
        return Level1Scene.Add<CapsuleCollider2D>("player", x, y, "PlayerController").transform;
    }

    // A script on an object whose box collider is a trigger of the given size.
    public static T Area<T>(string name, float x, float width, float height = 2) where T : Component, new()
    {
        T script = Level1Scene.Add<T>(name, x);
        BoxCollider2D box = script.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(width, height);
        return script;
    }

    // A script whose object stays inactive, so only its fields are used.
    public static T Hidden<T>(string name) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    public static void Run(float seconds, float frameTime = 0.02f)
    {
        for (float t = 0; t < seconds; t += frameTime) Host.Frame(frameTime);
    }

    public static void Press(KeyCode key)
    {
        Host.Press(key);
        Host.Frame(0.02f);
    }
}
