/// <summary>
/// Holds a shoot-mode string in a static field that persists across scene loads.
/// </summary>
public static class StaticClass
{
    public static string shootMode;
}
