/*
 * Declares a three-value enumeration for choosing a list icon kind.
 */
using System.Windows.Forms;

namespace C2HtmlEditor.HTML
{
    /// <summary>
    /// With no explicit values, Circle is 0, Square is 1 and Disc is 2.
    /// </summary>
    public enum ListIconType { Circle, Square, Disc };
}
