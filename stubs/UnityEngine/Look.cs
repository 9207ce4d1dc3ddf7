// Stand-in for the Unity engine, written for this project: materials, renderers, animations and
// UI components, with no renderer behind them.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Animation : Behaviour
    {
        /// <summary>Stand-in only: the clip Play last played.</summary>
        public string played;

        public bool Play(string clip)
        {
            played = clip;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = Color.white;
    }

    public class Scrollbar : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    using System;
    using System.Linq;

    public static class SceneManager
    {
        /// <summary>Stand-in only: builds the named scene; registered by the example.</summary>
        public static Action<string> loader;
        internal static string pending;

        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            foreach (GameObject g in Engine.sceneObjects.Where(g => g.transform.parent == null && !g.keep))
                UnityEngine.Object.Destroy(g);
            Engine.DestroyPending();
            Console.WriteLine("Scene " + name);
            loader(name);
        }
    }
}
