// Stand-in for Unity's events and UI (UnityEngine.Events, UnityEngine.UI): the members this project
// calls. Nothing is drawn; a click is button.onClick.Invoke().
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void RemoveAllListeners() => listeners = null;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour { public bool interactable = true; }
    public class Button : Selectable { public UnityEvent onClick = new UnityEvent(); }
    public class Toggle : Selectable { public bool isOn; }
    public class Graphic : MonoBehaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { public Sprite sprite; }
    public class RawImage : Graphic { public Texture texture; }
}
