// Stand-in for Unity's UnityEngine.UI.Toggle: isOn raises onValueChanged when it changes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool m_IsOn;

        /// <summary>
        /// No toggle group is kept, so turning one toggle on never turns others off.
        /// </summary>
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
