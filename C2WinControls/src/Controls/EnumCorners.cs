namespace C2WinControls.Controls;

/// <summary>
/// The corners of a shape that are rounded; North, South, West and East name both corners of a side.
/// </summary>
[System.Flags]
public enum EnumCorners
{
    None = 0,
    NorthWest = 1,
    NorthEast = 2,
    SouthEast = 4,
    SouthWest = 8,
    North = NorthWest | NorthEast,
    South = SouthWest | SouthEast,
    West = NorthWest | SouthWest,
    East = NorthEast | SouthEast,
    All = North | South
}
