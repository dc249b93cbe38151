/// <summary>
/// The world palette colours a sprite colour can be swapped to.
/// </summary>
public enum ColorTypes
{
    Main,
    Middle,
    Contrast
}
