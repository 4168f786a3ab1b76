// Stand-in for Unity's UI, EventSystems, UnityEvents and TextMesh Pro: the members the scripts read
// and set. EventSystem.SetSelectedGameObject is how the host focuses a field.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> oyentes = new();
        public void AddListener(UnityAction call) => oyentes.Add(call);
        public void Invoke() { foreach (var o in oyentes.ToArray()) o(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> oyentes = new();
        public void AddListener(UnityAction<T0> call) => oyentes.Add(call);
        public void Invoke(T0 arg0) { foreach (var o in oyentes.ToArray()) o(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class InputField : Behaviour
    {
        /// <summary>
        /// Only three content types: IntegerNumber is 1 here but 2 in Unity, whose list puts
        /// Autocorrected before it.
        /// </summary>
        public enum ContentType { Standard, IntegerNumber, DecimalNumber }
        public ContentType contentType;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        void Awake() => current = this;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }

    public class TMP_InputField : Behaviour
    {
        public enum ContentType { Standard, IntegerNumber, DecimalNumber }
        public ContentType contentType;
    }
}
