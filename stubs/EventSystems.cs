// Stand-in for UnityEngine.EventSystems: an event reaches the enabled handlers of an active object.
using System;

namespace UnityEngine.EventSystems;

public class PointerEventData
{
    /// <summary>
    /// Here position is a field, which lets Program assign position.x in place. In Unity it is a
    /// property, and its x cannot be assigned that way.
    /// </summary>
    public Vector2 position;
}

public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

public static class ExecuteEvents
{
    /// <summary>
    /// A null target throws here, whereas Unity returns without sending. This version also returns
    /// nothing instead of Unity's bool.
    /// </summary>
    public static void Execute<T>(GameObject target, PointerEventData eventData, Action<T, PointerEventData> functor)
    {
        foreach (T handler in target.GetComponents<T>())
        {
            if (target.activeInHierarchy && ((Behaviour)(object)handler).enabled)
                functor(handler, eventData);
        }
    }
}
