namespace C2HtmlEditor.Common
{
    /// <summary>
    /// The ribbon items the editor sets the check of (CCmdStateCheckRibbonItem).
    /// </summary>
    public enum EditorRibbonItems
    {
        PreviewButton,
        DisclaimerTop,
        DisclaimerLeft,
        DisclaimerRight,
        DisclaimerBottom,
        HtmlDesigner,
        HtmlSource
    }

    /// <summary>
    /// How the signatures are shown.
    /// </summary>
    public enum DisclaimerFormat
    {
        Preview
    }

    /// <summary>
    /// An image's align attribute.
    /// </summary>
    public enum EnumImageAlign
    {
        Left,
        Right,
        Top,
        Middle,
        Bottom,
        Baseline,
        TextTop,
        AbsMiddle,
        AbsBottom
    }

    /// <summary>
    /// A table's, row's, cell's or line's align attribute.
    /// </summary>
    public enum HorizontalAlign
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// A row's or cell's valign attribute.
    /// </summary>
    public enum VerticalAlign
    {
        Top,
        Middle,
        Bottom,
        Baseline
    }

    /// <summary>
    /// A paragraph's align attribute.
    /// </summary>
    public enum ParagraphHorizontalAlign
    {
        Left,
        Center,
        Right,
        Justify
    }
}
