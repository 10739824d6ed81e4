// Stand-in for the Unity engine's UI and scene modules (part of the engine, not rebuilt): texts and
// images keep their values and draw nothing; a scene load is carried out by Engine at the frame's end.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
    }
}
