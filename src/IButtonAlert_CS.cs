/// <summary>
/// Contract for any component exposing a read-only IsVisible flag.
/// </summary>
public interface IButtonAlert_CS
{
    bool IsVisible { get; }
}
