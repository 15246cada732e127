// Engine stand-in: Toggle, an on/off control; a change of isOn fires onValueChanged, a click flips it,
// and within a ToggleGroup turning one on turns the others off.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        [NonSerialized] ToggleEvent m_OnValueChanged;
        ToggleGroup m_Group;

        public ToggleEvent onValueChanged { get => m_OnValueChanged ??= new ToggleEvent(); set => m_OnValueChanged = value; }

        public ToggleGroup group
        {
            get => m_Group;
            set
            {
                if (m_Group != null) m_Group.toggles.Remove(this);
                m_Group = value;
                if (value == null) return;
                // Unlike Unity, which registers a toggle with its group only while the toggle is
                // active, an inactive toggle is added here too.
                if (!value.toggles.Contains(this)) value.toggles.Add(this);
                if (m_IsOn && isActiveAndEnabled) value.NotifyToggleOn(this);
            }
        }

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                // Unity runs this group logic only while the ToggleGroup component itself is
                // active and enabled; here a disabled group still forces the toggle on and turns
                // the others off.
                if (m_Group != null && isActiveAndEnabled && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && Usable) isOn = !isOn;
        }

        public virtual void OnSubmit(BaseEventData eventData) { if (Usable) isOn = !isOn; }
    }
}
