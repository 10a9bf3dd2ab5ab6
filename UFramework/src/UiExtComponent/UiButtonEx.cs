/*
 * Byte-backed enums for button visual states and their transition styles.
 */
namespace UiExtComponent
{
    public enum ButtonStateType : byte { Normal, HighLighted, Pressed, Disabled, Selected }
    public enum ButtonTransitionType : byte { None, ColorTint, SpriteSwap }
}
