// Stand-in for the Unity engine's UI and scene loading: components that hold what the screen shows,
// and LoadScene, which the host reads through Host.LoadedScene.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Ends the current scene's objects, as a single-mode load does.
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.EndScene();
            Host.LoadedScene = sceneBuildIndex;
        }
    }
}
