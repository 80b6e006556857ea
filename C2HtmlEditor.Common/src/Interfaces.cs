using System.Collections.Generic;
using System.Drawing;
using Common;

namespace C2HtmlEditor.Common
{
    /// <summary>
    /// What the editor describes in its property grid: an element or field, by its id in the view,
    /// with the description of what holds it.
    /// </summary>
    public interface ISelectedObjectDesc
    {
        int ID { get; set; }

        ISelectedObjectDesc Parent { get; set; }
    }

    /// <summary>
    /// A change made to an element of the design view.
    /// </summary>
    public interface IPropertyChangeAction
    {
        void Proceed(object element);
    }

    /// <summary>
    /// A hyperlink to insert.
    /// </summary>
    public interface IHyperlinkDesc
    {
        string Text { get; }

        string Url { get; }

        string Toolip { get; set; }

        Color Color { get; set; }
    }

    /// <summary>
    /// A picture to insert; sizes and spaces in pixels, empty when not set.
    /// </summary>
    public interface IPictureDesc
    {
        string Url { get; }

        string Tooltip { get; set; }

        string Hyperlink { get; set; }

        string Border { get; set; }

        string HSpace { get; set; }

        string VSpace { get; set; }

        string Align { get; set; }

        string Height { get; set; }

        string Width { get; set; }
    }

    /// <summary>
    /// A table to insert. Width and Height are the size's text and whether it is a percentage.
    /// </summary>
    public interface ITableDesc
    {
        int Cols { get; }

        int Rows { get; }

        string Align { get; set; }

        string CellSpacing { get; set; }

        string CellPadding { get; set; }

        KeyValuePair<string, bool> Width { get; set; }

        KeyValuePair<string, bool> Height { get; set; }

        string BorderSize { get; set; }

        Color BorderColor { get; set; }

        Color BackgroundColor { get; set; }

        string BackgroundPicturePath { get; set; }
    }

    /// <summary>
    /// What the program that opens the editor sets it up with.
    /// </summary>
    public interface IEditorStartupConfig
    {
        IServiceCommonConfig CommonConfig { get; }

        IEditorStartupConfigUrls Urls { get; }

        IPlaceholdersPrototypes PlaceholdersPrototypesHtml { get; }

        bool EnableInsertPictures { get; }

        bool PlainTextEnabled { get; }

        bool RTFEnabled { get; }

        bool ShowPreviewButton { get; }

        bool SignaturesPanelVisible { get; }
    }
}
