// Stand-in for the Unity engine's UI and events: the fields and calls that src/ and the example use.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction listeners;

        public void AddListener(UnityAction call) { listeners += call; }
        public void Invoke() { listeners?.Invoke(); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class RawImage : MonoBehaviour
    {
        public Color color;
        public Texture2D texture;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}
