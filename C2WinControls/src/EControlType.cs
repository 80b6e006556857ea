/*
 * Distinguishes two setting targets on a control: font or background.
 */
namespace C2WinControls
{
    public enum EControlType
    { 
        Font,
        Background
    }
}
