// Engine stand-in: Button, which invokes onClick when clicked (left button) or submitted while usable.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [NonSerialized] ButtonClickedEvent m_OnClick;

        public ButtonClickedEvent onClick { get => m_OnClick ??= new ButtonClickedEvent(); set => m_OnClick = value; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Usable ignores the interactable flag of parent CanvasGroups, which Unity's
            // Selectable also honours.
            if (eventData.button == PointerEventData.InputButton.Left && Usable) onClick.Invoke();
        }

        public virtual void OnSubmit(BaseEventData eventData) { if (Usable) onClick.Invoke(); }
    }
}
