using C2Common;

namespace C2HtmlEditor.Common.Commands
{
    /// <summary>
    /// The handler of a menu item's command.
    /// </summary>
    public delegate void MenuItemClick(object sender, ICmd cmd);

    /// <summary>
    /// A command about an element, by its id in the view.
    /// </summary>
    public interface ICmdValue
    {
        int ID { get; set; }
    }

    /// <summary>
    /// A command about the object selected in the view.
    /// </summary>
    public interface ICmdBackground
    {
        ISelectedObjectDesc SelectedObject { get; set; }
    }

    public enum UndoRedoCmd
    {
        Undo,
        Redo
    }

    public enum ClipboardCmd
    {
        Cut,
        Copy,
        Paste
    }

    public enum MiscCmd
    {
        SelectAll,
        DeleteField
    }

    /// <summary>
    /// Undo or redo in the active view.
    /// </summary>
    public class CCmdUndoRedo : ICmd
    {
        public CCmdUndoRedo(UndoRedoCmd cmd)
        {
            Cmd = cmd;
        }

        public UndoRedoCmd Cmd { get; private set; }
    }

    /// <summary>
    /// Cut, copy or paste in the active view.
    /// </summary>
    public class CCmdClipboard : ICmd
    {
        public CCmdClipboard(ClipboardCmd cmd)
        {
            Cmd = cmd;
        }

        public ClipboardCmd Cmd { get; private set; }
    }

    /// <summary>
    /// Select all, or delete the field at the caret.
    /// </summary>
    public class CCmdMisc : ICmd
    {
        public CCmdMisc(MiscCmd cmd)
        {
            Cmd = cmd;
        }

        public MiscCmd Cmd { get; private set; }
    }

    /// <summary>
    /// Opens the properties of the field at the caret.
    /// </summary>
    public class CCmdFieldProperties : ICmd
    {
    }

    /// <summary>
    /// Empties the view for a new template.
    /// </summary>
    public class CCmdNew : ICmd
    {
    }

    /// <summary>
    /// Inserts a pair of remove-text tags round the field at the caret or the selection.
    /// </summary>
    public class CCmdInsertRemoveTextTag : ICmd
    {
    }

    /// <summary>
    /// Ends the editing: the templates are kept and the editor closes.
    /// </summary>
    public class CCmdSaveAndClose : ICmd
    {
    }

    /// <summary>
    /// Shows one of the editor's views.
    /// </summary>
    public class CCmdSwitchToEditor : ICmd
    {
        public enum EditorType
        {
            HTML,
            RTF,
            PlainText
        }

        public CCmdSwitchToEditor(EditorType editor)
        {
            Editor = editor;
        }

        public EditorType Editor { get; private set; }
    }

    /// <summary>
    /// Activates the ribbon tab of that caption.
    /// </summary>
    public class CCmdSwitchToTab : ICmd
    {
        public CCmdSwitchToTab(string strTabCaption)
        {
            TabCaption = strTabCaption;
        }

        public string TabCaption { get; private set; }
    }

    /// <summary>
    /// Makes the signature of another format from the HTML one.
    /// </summary>
    public class CCmdConvertSignatureTo : ICmd
    {
        public enum ConversionType
        {
            RTF,
            PlainText
        }

        public CCmdConvertSignatureTo(ConversionType type)
        {
            Type = type;
        }

        public ConversionType Type { get; private set; }
    }

    /// <summary>
    /// Shows or hides a part of the signature.
    /// </summary>
    public class CCmdSignaturePartView : ICmd
    {
        public CCmdSignaturePartView(SignaturePart part, bool bVisible)
        {
            Part = part;
            Visible = bVisible;
        }

        public SignaturePart Part { get; private set; }

        public bool Visible { get; private set; }
    }

    /// <summary>
    /// Shows the signatures as they will be sent.
    /// </summary>
    public class CCmdSignaturesPreview : ICmd
    {
        public CCmdSignaturesPreview(DisclaimerFormat format)
        {
            Format = format;
        }

        public DisclaimerFormat Format { get; private set; }
    }

    /// <summary>
    /// Checks or unchecks a ribbon item from the editor's side.
    /// </summary>
    public class CCmdStateCheckRibbonItem : ICmd
    {
        public CCmdStateCheckRibbonItem(EditorRibbonItems item, bool bCheck)
        {
            Item = item;
            Check = bCheck;
        }

        public EditorRibbonItems Item { get; private set; }

        public bool Check { get; private set; }
    }
}
