// Stand-in for the engine (Unity): UI images, buttons, events and pointer handlers. Nothing is drawn: a screen is the state of these components.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        static Material defaultMaterial;
        Material assigned;
        /// <summary>The material set on it, else the default one that graphics share.</summary>
        public Material material { get => assigned ?? (defaultMaterial ??= new Material(new Shader())); set => assigned = value; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
        /// <summary>Sizes the rect transform to the texture.</summary>
        public void SetNativeSize()
        {
            // The full texture size is used. Unity multiplies it by uvRect, which this stub lacks.
            if (texture != null && transform is RectTransform rt) rt.sizeDelta = new Vector2(texture.width, texture.height);
        }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public Image image { get; set; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Shadow : MonoBehaviour
    {
        public Color effectColor { get; set; }
    }
}
