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
        private string _text = "";

        /// <summary>
        /// As in the engine, only the main thread, the one that plays the scene, may set it.
        /// </summary>
        public string text
        {
            get { return _text; }
            set { PlayerLoop.CheckMainThread("Text.text"); _text = value; }
        }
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
