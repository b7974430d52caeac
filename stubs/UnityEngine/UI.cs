// Stand-in for Unity's uGUI (UnityEngine.UI): the graphics, controls and the grid layout keep the state the
// game and the host set and read (colour, text, sprite, fill, interactable, isOn, value, cell size); the toggles of
// a ToggleGroup keep one on. Nothing is drawn or laid out; the host taps a Button by invoking onClick and a Toggle
// by flipping isOn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;

        private float m_FillAmount = 1f;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Selectable : MonoBehaviour
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }

        public bool interactable = true;
        public Transition transition = Transition.ColorTint;
        public Graphic targetGraphic;

        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;

        private bool m_IsOn;

        // Setting a different value raises onValueChanged, as in Unity. In a group, turning one on turns the others
        // off first, and the one that is on stays on while no other is.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                List<Toggle> others = group == null ? new List<Toggle>() : PlayerLoop.AllObjects().Select(go => go.GetComponent<Toggle>())
                    .Where(t => t != null && t != this && t.group == group).ToList();
                if (m_IsOn == value || (!value && group != null && !others.Any(t => t.m_IsOn)))
                {
                    return;
                }
                m_IsOn = value;
                if (value)
                {
                    others.ForEach(t => t.isOn = false);
                }
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged = new SliderEvent();

        private float m_Value;

        // Setting a different value raises onValueChanged, as in Unity.
        public float value
        {
            get { return m_Value; }
            set
            {
                if (m_Value == value)
                {
                    return;
                }
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        private float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100f, 100f);
    }
}
