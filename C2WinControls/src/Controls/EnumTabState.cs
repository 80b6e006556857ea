namespace C2WinControls.Controls;

/// <summary>
/// Hover while the pointer is over one of the tab headers.
/// </summary>
public enum EnumTabState
{
    Normal,
    Hover
}
