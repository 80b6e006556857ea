/*
 * Selects between a plain button style and a drop-down style.
 */
namespace C2WinControls.Controls;

public enum EnumButtonStyle
{
    Normal,
    DropDown
}
