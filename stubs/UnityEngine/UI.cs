// Stand-in for UnityEngine.UI (Unity UI): the graphics and controls the game uses, without drawing.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Graphic : Behaviour
{
    public Color color = Color.white;
}

public class Text : Graphic
{
    public string text = "";
}

public class Image : Graphic
{
    public Sprite sprite;
    private float fill = 1;

    public float fillAmount
    {
        get { return fill; }
        set { fill = Mathf.Clamp01(value); }
    }

    public void SetNativeSize()
    {
        if (sprite != null)
        {
            ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }
}

public class Button : Behaviour
{
    [Serializable]
    public class ButtonClickedEvent : UnityEvent
    {
    }

    public ButtonClickedEvent onClick = new ButtonClickedEvent();
    public bool interactable = true;
}

public class Toggle : Behaviour
{
    [Serializable]
    public class ToggleEvent : UnityEvent<bool>
    {
    }

    public ToggleEvent onValueChanged = new ToggleEvent();
    private bool on;

    public bool isOn
    {
        get { return on; }
        set
        {
            if (on != value)
            {
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

public class Slider : Behaviour
{
    public float minValue = 0;
    public float maxValue = 1;
    private float current;

    public float value
    {
        get { return current; }
        // Clamps like Unity but raises no value-changed event, since this Slider has none.
        set { current = Mathf.Clamp(value, minValue, maxValue); }
    }
}

public class ScrollRect : Behaviour
{
    public bool vertical = true;
}

public class Outline : Behaviour
{
    public Color effectColor = new Color(0, 0, 0, 0.5f);
}
