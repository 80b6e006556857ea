/*
 * Six states: up and down buttons, each normal, hovered or pressed.
 */
namespace C2WinControls.Controls;

public enum EnumNumericUpDown
{
    UpButtonNormal,
    UpButtonHover,
    UpButtonPressed,
    DownButtonNormal,
    DownButtonHover,
    DownButtonPressed,
}
