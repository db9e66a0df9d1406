/// <summary>
/// Colour of a mod's slot mark.
/// </summary>
public enum SlotColor
{
    White,
    Red,
    Green,
    Blue,
    Yellow
}
