// Stand-in for UnityEngine.UI's Toggle and ToggleGroup (the engine is not rebuilt here).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] private bool m_IsOn;
        [SerializeField] private ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();

        // A toggle in a group turns the others of its group off when it goes on; a group that
        // doesn't allow all off keeps its last toggle on.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (m_Group != null && isActiveAndEnabled && m_Group.isActiveAndEnabled)
                {
                    if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                    {
                        m_IsOn = true;
                        m_Group.NotifyToggleOn(this);
                    }
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        protected virtual void OnEnable()
        {
            if (m_Group != null) m_Group.toggles.Add(this);
        }

        protected virtual void OnDisable()
        {
            if (m_Group != null) m_Group.toggles.Remove(this);
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        [NonSerialized] internal readonly List<Toggle> toggles = new List<Toggle>();

        internal bool AnyTogglesOn()
        {
            return toggles.Exists(t => t.isOn);
        }

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (var t in toggles.ToArray())
                if (t != toggle) t.isOn = false;
        }
    }
}
