// Stand-in for Unity's UnityEngine.UI, UnityEngine.Events and UnityEngine.SceneManagement, not
// Unity's own code: only what the game's scripts call and what the host in example/ wires.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        event Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene replaces the loaded one at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
