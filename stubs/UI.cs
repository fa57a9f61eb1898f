// Stand-in for Unity's UI (UnityEngine.UI): nothing is drawn; a Button ignores clicks while it is not interactable.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text = "";
}

public class Image : Behaviour
{
    public Sprite sprite;
    public float fillAmount = 1;
}

public class Button : Behaviour, IPointerClickHandler
{
    public bool interactable = true;
    public UnityEvent onClick = new UnityEvent();

    public void OnPointerClick(PointerEventData eventData)
    {
        if (interactable)
            onClick.Invoke();
    }
}

public class Slider : Behaviour
{
    float current;

    public UnityEvent<float> onValueChanged = new UnityEvent<float>();

    public float value
    {
        get => current;
        set
        {
            // This stub does no clamping, unlike Unity's Slider, which keeps the value within its
            // minimum and maximum.
            if (current != value)
            {
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
