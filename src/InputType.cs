/// <summary>
/// Selects mobile or keyboard input schemes, with Mobile as zero.
/// </summary>
public enum InputType
{
    Mobile,
    Keyboard
}
