namespace C2HtmlEditor.Common
{
    /// <summary>
    /// The part of a signature a template is placed in; Auto lets the editor choose.
    /// </summary>
    public enum SignaturePart
    {
        Top,
        Bottom,
        Left,
        Right,
        Auto
    }
}
