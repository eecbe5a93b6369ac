// Plain stand-in for Unity's UI, scene and event system modules: only the members that src/ calls.
using System;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        // Destroys all but the kept roots and runs the scene's builder from the host.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (!Engine.scenes.TryGetValue(sceneBuildIndex, out Action build))
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
                return;
            }
            foreach (var g in Engine.objects.ToList())
            {
                if (!g.kept && g.transform.parent == null)
                {
                    Object.DestroyNow(g);
                }
            }
            active.buildIndex = sceneBuildIndex;
            build();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        void Awake()
        {
            current = this;
        }

        public bool IsPointerOverGameObject() => Engine.pointerOverUI;
    }
}
