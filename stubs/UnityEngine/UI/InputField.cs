// Stand-in for Unity's UnityEngine.UI.InputField: holds its text; onEndEdit is raised by whoever ends the edit.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }

        public string text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();

        public void ActivateInputField() { }
    }
}
