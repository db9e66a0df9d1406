// Stand-in for UnityEngine.UI's Selectable, Button and InputField (the engine is not rebuilt here).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;

        public virtual bool IsInteractable()
        {
            return interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !IsInteractable()) return;
            onClick.Invoke();
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] private string m_Text = string.Empty;
        public Text textComponent;

        // What is typed shows in the field's text component, where a window may read it.
        public string text
        {
            get { return m_Text; }
            set { m_Text = value; if (textComponent != null) textComponent.text = value; }
        }
    }
}
