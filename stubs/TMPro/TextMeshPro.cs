// Stand-in for TextMesh Pro's UI text and input field: they keep their text.
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text { get; set; } = "";
    }

    public class TMP_InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }

        /// <summary>Raised by the host or a test when editing ends, as leaving the field does.</summary>
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public string text { get; set; } = "";
    }
}
