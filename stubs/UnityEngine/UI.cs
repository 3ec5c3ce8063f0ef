// Stands in for Unity's UnityEngine.UI, UnityEngine.Events and TextMeshPro (TMPro): the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    /// <summary>
    /// This Button has no onClick event, unlike Unity's.
    /// </summary>
    public class Button : MonoBehaviour { }

    public class Slider : MonoBehaviour
    {
        public float value { get; set; }
    }

    public class Scrollbar : MonoBehaviour
    {
        float current;
        public float value { get => current; set => current = Mathf.Clamp(value, 0, 1); }
        public float size { get; set; }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (var call in calls.ToList()) call();
        }
    }
}

namespace TMPro
{
    /// <summary>
    /// TextMeshPro's TMP_Text is abstract; this stub makes it concrete so
    /// AddComponent&lt;TMP_Text&gt; works.
    /// </summary>
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text { get; set; }
    }
}
