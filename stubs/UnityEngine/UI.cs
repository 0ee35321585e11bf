// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent) and UnityEngine.UI (Text, Image,
// RawImage, Button, InputField, Dropdown, ScrollRect, GraphicRaycaster, Outline).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Only listeners added in code: the scenes' editor wiring is not in the repo.
    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public override void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public override void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string m_Text = "";

        // Setting it also sets the Text on the child "Text", which shows it.
        public string text
        {
            get => m_Text;
            set
            {
                value ??= "";
                bool changed = value != m_Text;
                m_Text = value;
                transform.Find("Text").GetComponent<Text>().text = value;
                if (changed) onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int m_Value;

        // Not clamped: the option lists the scenes hold are not in the repo.
        public int value
        {
            get => m_Value;
            set
            {
                if (value == m_Value) return;
                m_Value = value;
                if (value >= 0 && value < options.Count) transform.Find("Label").GetComponent<Text>().text = options[value].text ?? "";
                onValueChanged.Invoke(value);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
        }
    }

    // verticalNormalizedPosition is 1 at the top: with a content it is 1 - the content's y / its height,
    // kept within 0..1, and setting it moves the content; without one it is the value last set.
    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public bool vertical = true, horizontal;
        float m_Position = 1f;

        public float verticalNormalizedPosition
        {
            get
            {
                if (!content) return m_Position;
                float h = content.sizeDelta.y;
                return h <= 0f ? 1f : Mathf.Clamp01(1f - content.localPosition.y / h);
            }
            set
            {
                m_Position = Mathf.Clamp01(value);
                if (!content) return;
                Vector3 p = content.localPosition;
                content.localPosition = new Vector3(p.x, (1f - m_Position) * Math.Max(content.sizeDelta.y, 0f), p.z);
            }
        }
    }

    /// <summary>
    /// GraphicRaycaster, Shadow and Outline are empty here: no UI raycasts are made and no effect
    /// colour or distance is kept, where Unity's classes do both.
    /// </summary>
    public class GraphicRaycaster : Behaviour { }
    public class Shadow : Behaviour { }
    public class Outline : Shadow { }
}
