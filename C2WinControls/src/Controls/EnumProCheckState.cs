/*
 * Four check states: unchecked and checked, each with a hot variant.
 */
namespace C2WinControls.Controls;

public enum EnumProCheckState
{
    Unchecked,
    Checked,
    UncheckedHot,
    CheckedHot
}
