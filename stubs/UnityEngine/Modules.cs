// Stand-in for the Unity engine's UI, TextMeshPro, scene and video modules: only what the scripts use.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text { get; set; } = ""; }
    public class Button : Behaviour { }
    public class RawImage : Behaviour { }

    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float fillAmount { get; set; } = 1f;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour { public string text { get; set; } = ""; }
    public class TMP_InputField : Behaviour { public string text { get; set; } = ""; }
    public class TMP_Dropdown : Behaviour { public int value { get; set; } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex) => Host.next = Host.Scenes[sceneBuildIndex].name;
        public static void LoadScene(string sceneName) => Host.next = sceneName;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public string url { get; set; }
        public void Play() => Debug.Log("video: " + url);
        public void Stop() { }
    }
}
