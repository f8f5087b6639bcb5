// Stand-in for Unity UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): state and listeners only, no drawing.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners are kept in a list that is replaced on each change, so Invoke may run while one is removed.
    public class UnityEvent
    {
        private List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls = new List<UnityAction>(calls) { call };
        public void RemoveListener(UnityAction call) { var l = new List<UnityAction>(calls); l.Remove(call); calls = l; }
        public void RemoveAllListeners() => calls = new List<UnityAction>();
        public void Invoke() { foreach (var c in calls) c(); }
    }

    public class UnityEvent<T0>
    {
        private List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls = new List<UnityAction<T0>>(calls) { call };
        public void RemoveListener(UnityAction<T0> call) { var l = new List<UnityAction<T0>>(calls); l.Remove(call); calls = l; }
        public void RemoveAllListeners() => calls = new List<UnityAction<T0>>();
        public void Invoke(T0 arg0) { foreach (var c in calls) c(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        private Sprite overridden;
        private float fill = 1f;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => overridden != null ? overridden : sprite; set => overridden = value; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        /// <summary>
        /// Nothing in this stub invokes onClick; in Unity a click or submit on an interactable
        /// button does.
        /// </summary>
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    // Setting isOn to a new value sends onValueChanged, as in Unity.
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        private bool on;
        public bool isOn { get => on; set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
    }

    /// <summary>
    /// Does nothing here; in Unity it raycasts pointer events against the canvas's graphics.
    /// </summary>
    public class GraphicRaycaster : UIBehaviour { }
}
