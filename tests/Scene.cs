using UnityEngine;
using Xunit;

// The engine's world is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a test's frames; Level1Scene.Add builds its objects.
/// </summary>
public static class Scene
{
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
