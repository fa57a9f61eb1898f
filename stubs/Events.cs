// Stand-in for Unity's events (UnityEngine.Events): only the members this project calls.
namespace UnityEngine.Events;

public delegate void UnityAction();
public delegate void UnityAction<T>(T arg);

/// <summary>
/// Has only AddListener and Invoke, whereas Unity's UnityEvent also has RemoveListener and
/// RemoveAllListeners. The generic event here lacks RemoveAllListeners as well.
/// </summary>
public class UnityEvent
{
    UnityAction listeners;

    public void AddListener(UnityAction call) => listeners += call;

    public void Invoke() => listeners?.Invoke();
}

public class UnityEvent<T>
{
    UnityAction<T> listeners;

    public void AddListener(UnityAction<T> call) => listeners += call;

    public void RemoveListener(UnityAction<T> call) => listeners -= call;

    public void Invoke(T arg) => listeners?.Invoke(arg);
}
