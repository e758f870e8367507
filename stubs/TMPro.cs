// Stand-in for TextMesh Pro (TMPro) and the UnityEngine.TextCore namespace, not their own code:
// only what the game's scripts call.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Component
    {
        public int value;
    }
}

namespace UnityEngine.TextCore
{
    /// <summary>Only so that WordInteract2's `using UnityEngine.TextCore;` has its namespace.</summary>
    internal static class Namespace { }
}
