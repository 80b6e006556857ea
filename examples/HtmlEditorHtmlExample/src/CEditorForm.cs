/*
 * Hosts the HTML editor: a ribbon with two tabs, a design view whose mshtml document is edited in
 * place, a source view, a list of the body's elements, a property grid and a log. Every command on
 * the editor bus reaches OnCommand. State commands only update the autoresponder tab; the rest are
 * logged and passed to Route, whose exceptions are logged instead of thrown. Design commands run
 * inside a markup service on the document, then SendDesignState publishes the new state to the
 * bus, the grid and the autoresponder tab. Picking an element highlights it, and each edit, view
 * switch or save clears that highlight first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using C2Common;
using C2HtmlEditor.Common;
using C2HtmlEditor.Common.Commands;
using C2HtmlEditor.HTML;
using C2HtmlEditor.HTML.Commands;
using C2HtmlEditor.HTML.Controls;
using C2HtmlEditorSupport;
using ER.Shared.Placeholders;
using ER.Shared.Placeholders.Utils;
using FluentUI;
using mshtml;

namespace HtmlEditorHtmlExample
{
    /// <summary>
    /// The editor's main form, HTML part: the ribbon with the HTML and autoresponder tabs, the design
    /// view (the stand-in browser, whose document is the mshtml stand-in's) with an element chooser,
    /// the source view, a property grid for the selected element and a log. It routes the editor bus's
    /// commands: view switches call Sync and GetText, formatting and insert commands go to the design
    /// view's document (or to the source view when it shows), the state goes back to the tabs, and Save
    /// &amp; Close keeps the HTML.
    /// </summary>
    public class CEditorForm : Form
    {
        /// <summary>
        /// Point sizes for HTML font sizes 1 to 7: a requested size maps to the first entry at or
        /// above it, its position plus one, and anything above the last entry maps to 7.
        /// </summary>
        private static readonly int[] FONT_POINTS = { 8, 10, 12, 14, 18, 24, 36 };

        private readonly IEditorStartupConfig m_config;
        /// <summary>
        /// Produces the HTML of fields and remove-text tags, and sets a document's HTML through its
        /// COM pointer.
        /// </summary>
        private readonly CControlHtmlDesignViewSupport m_support = new CControlHtmlDesignViewSupport();
        private readonly Ribbon m_wndRibbon = new Ribbon();
        private readonly CRibbonHtmlTab m_htmlTab;
        private readonly CRibbonAutoresponderHtmlTab m_autoresponderTab;
        private readonly IEWebBrowser.WebBrowser m_wndDesignView = new IEWebBrowser.WebBrowser();
        private readonly ComboBox m_wndElements = new ComboBox();
        private readonly CControlHtmlSourceView m_wndSourceView = new CControlHtmlSourceView();
        private readonly PropertyGrid m_wndProperties = new PropertyGrid();
        private readonly TextBox m_wndLog = new TextBox();
        /// <summary>
        /// The highlighter made for the current highlight; it is replaced each time an element is
        /// chosen.
        /// </summary>
        private CHtmlControlsHighlighter m_highlighter;
        /// <summary>
        /// Description of the highlighted element, null when nothing is highlighted; ClearHighlight
        /// and FillElements test it.
        /// </summary>
        private ISelectedObjectDesc m_highlighted;
        /// <summary>
        /// Elements that had no style attribute before the highlight went on, so ClearHighlight can
        /// strip the empty one again.
        /// </summary>
        private List<IHTMLElement> m_unstyled;

        public CEditorForm(IEditorStartupConfig config, string strHtml)
        {
            m_config = config;
            Text = CEditorConfig.ProductName;
            ClientSize = new Size(1100, 720);

            m_wndLog.Dock = DockStyle.Bottom;
            m_wndLog.Multiline = true;
            m_wndLog.ScrollBars = ScrollBars.Vertical;
            m_wndLog.Height = 110;
            m_wndLog.ReadOnly = true;
            m_wndProperties.Dock = DockStyle.Right;
            m_wndProperties.Width = 300;
            // An edit in the grid changes the element, so the tabs get the new state.
            m_wndProperties.PropertyValueChanged += delegate { SendDesignState(); };
            m_wndElements.Dock = DockStyle.Top;
            m_wndElements.DropDownStyle = ComboBoxStyle.DropDownList;
            m_wndElements.SelectedIndexChanged += OnElementChosen;
            m_wndDesignView.Dock = DockStyle.Fill;
            m_wndDesignView.DocumentText = strHtml;
            m_wndSourceView.Dock = DockStyle.Fill;
            m_wndSourceView.Visible = false;
            Panel views = new Panel();
            views.Dock = DockStyle.Fill;
            views.Controls.Add(m_wndDesignView);
            // Design and source views share one fill area, with only one visible at a time, and
            // the element list docks above them.
            views.Controls.Add(m_wndSourceView);
            views.Controls.Add(m_wndElements);
            Controls.Add(views);
            Controls.Add(m_wndProperties);
            Controls.Add(m_wndLog);
            Controls.Add(m_wndRibbon);

            // The dispatcher is one shared instance; Dispose unsubscribes, so a closed form stops
            // receiving commands.
            CCommandDispatchers.Instance.Editor.OnCommandReceived += OnCommand;
            m_htmlTab = new CRibbonHtmlTab(config);
            m_autoresponderTab = new CRibbonAutoresponderHtmlTab(config);
            m_autoresponderTab.Text = "Autoresponder HTML";
            m_wndRibbon.Tabs.Add(m_htmlTab);
            m_wndRibbon.Tabs.Add(m_autoresponderTab);
            // Every change to the document rebuilds the element list, except while a highlight is
            // on (see FillElements).
            DesignDocument.Changed += delegate { FillElements(); };
            FillElements();
        }

        /// <summary>
        /// The HTML kept by Save &amp; Close, null before.
        /// </summary>
        public string SavedHtml { get; private set; }

        public Ribbon Ribbon
        {
            get { return m_wndRibbon; }
        }

        public CRibbonHtmlTab HtmlTab
        {
            get { return m_htmlTab; }
        }

        public CRibbonAutoresponderHtmlTab AutoresponderTab
        {
            get { return m_autoresponderTab; }
        }

        public CControlHtmlSourceView SourceView
        {
            get { return m_wndSourceView; }
        }

        public PropertyGrid Properties
        {
            get { return m_wndProperties; }
        }

        public HTMLDocument DesignDocument
        {
            get { return (HTMLDocument)m_wndDesignView.Document.DomDocument; }
        }

        /// <summary>
        /// Selects an element of the design view by its source index, as a click on it would, and
        /// sends the state.
        /// </summary>
        public void SelectElement(int sourceIndex)
        {
            // The selector selects the element at this source index in the document, and the state
            // sent afterwards reads that selection.
            new CHtmlControlsSelector(DesignDocument, sourceIndex).Proceed();
            SendDesignState();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Leaves the bus before the tab is disposed, so no command reaches a form being
                // torn down.
                CCommandDispatchers.Instance.Editor.OnCommandReceived -= OnCommand;
                m_htmlTab.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Log(string strText)
        {
            m_wndLog.AppendText(strText + Environment.NewLine);
        }

        private void OnCommand(object sender, ICmd cmd)
        {
            // State commands come back on the bus after SendDesignState. They update the
            // autoresponder tab only when it is active and the state came from another sender,
            // because SendDesignState already updates the tab directly.
            if (cmd is CCmdStateHtmlDesignView || cmd is CCmdStateHtmlSourceView)
            {
                if (m_wndRibbon.ActiveTab == m_autoresponderTab && sender != this)
                {
                    m_autoresponderTab.OnUpdateCommandState(cmd);
                }
                return;
            }
            Log(DescribeCommand(cmd));
            // An exception from any command is logged, and the form stays open.
            try
            {
                Route(sender, cmd);
            }
            catch (Exception ex)
            {
                Log("  failed: " + ex.Message);
            }
        }

        private void Route(object sender, ICmd cmd)
        {
            IHTMLDocument2 document = DesignDocument;
            if (cmd is CCmdChangeViewToHtmlSource)
            {
                ClearHighlight();
                // The source view takes its text from the design view before the views swap, after
                // the highlight's styles are removed.
                m_wndSourceView.Sync(m_wndDesignView);
                m_wndDesignView.Visible = false;
                m_wndElements.Visible = false;
                m_wndSourceView.Visible = true;
                m_wndProperties.SelectedObject = null;
            }
            else if (cmd is CCmdChangeViewToHtmlDesign)
            {
                // The edited source is set into the design document through its unknown pointer,
                // which the using block disposes after the call.
                string strHtml = m_wndSourceView.GetText();
                using (CMarshalUnknown unknown = new CMarshalUnknown(document))
                {
                    m_support.SetHtml(unknown.UnknownPtr, strHtml);
                }
                m_wndSourceView.Visible = false;
                m_wndDesignView.Visible = true;
                m_wndElements.Visible = true;
                SendDesignState();
            }
            else if (m_wndSourceView.Visible && (cmd is CCmdInsertPlaceholder || cmd is CCmdInsertRemoveTextTag))
            {
                m_wndSourceView.ProcessCommand(sender, cmd);
            }
            else if (cmd is CCmdSaveAndClose)
            {
                ClearHighlight();
                // Keeps the source view's text when it shows, otherwise the design document's
                // text; the highlight is cleared first so its styles are not saved.
                SavedHtml = m_wndSourceView.Visible ? m_wndSourceView.GetText() : m_wndDesignView.DocumentText;
                Close();
            }
            else if (IsDesignCommand(cmd))
            {
                // The highlighter puts the styles back by source index, which the command may shift.
                ClearHighlight();
                // The command runs inside a markup service built for it and the document, disposed
                // as soon as the command is done.
                using (new CMarkupService(cmd, document))
                {
                    RunDesignCommand(document, cmd);
                }
                SendDesignState();
            }
        }

        /// <summary>
        /// Field and remove-text tag commands are included here, but Route only reaches this test
        /// for them while the source view is hidden.
        /// </summary>
        private static bool IsDesignCommand(ICmd cmd)
        {
            return cmd is CCmdInsertStadardIECommand || cmd is CCmdInsertStadardIECommandValue || cmd is CCmdChangeFontSize
                || cmd is CCmdInsertTable || cmd is CCmdInsertHyperlink || cmd is CCmdInsertPicture || cmd is CCmdInsertSpecialCharacter
                || cmd is CCmdInsertPlaceholder || cmd is CCmdInsertRemoveTextTag;
        }

        /// <summary>
        /// Does a formatting or insert command in the design view's document, at its selection.
        /// </summary>
        private void RunDesignCommand(IHTMLDocument2 document, ICmd cmd)
        {
            // The selection as a text range; it is null when an element is selected as a whole,
            // which the execCommand branches do not need but every insert does.
            IHTMLTxtRange range = document.selection.createRange() as IHTMLTxtRange;
            if (cmd is CCmdInsertStadardIECommand)
            {
                document.execCommand(((CCmdInsertStadardIECommand)cmd).CommandName, false, null);
            }
            else if (cmd is CCmdInsertStadardIECommandValue)
            {
                CCmdInsertStadardIECommandValue value = (CCmdInsertStadardIECommandValue)cmd;
                document.execCommand(value.CommandName, false, value.Value);
            }
            else if (cmd is CCmdChangeFontSize)
            {
                // Size 11: the first entry at or above it is 12 at index 2, so font size 3; size
                // 40 finds none and gives 7, the array's length.
                int size = Array.FindIndex(FONT_POINTS, points => points >= ((CCmdChangeFontSize)cmd).Size);
                document.execCommand("FontSize", false, (size < 0 ? FONT_POINTS.Length : size + 1).ToString(CultureInfo.InvariantCulture));
            }
            else if (range == null)
            {
                Log("  nothing to insert at: an element is selected as a whole");
            }
            else if (cmd is CCmdInsertTable)
            {
                range.pasteHTML(TableHtml(((CCmdInsertTable)cmd).TableDesc));
            }
            else if (cmd is CCmdInsertHyperlink)
            {
                IHyperlinkDesc link = ((CCmdInsertHyperlink)cmd).HyperlinkDesc;
                string strStyle = link.Color.IsEmpty ? string.Empty : string.Format(" style=\"color: {0}\"", ColorTranslator.ToHtml(link.Color));
                // The URL, tooltip and text are HTML-encoded; a colour that is set adds an inline
                // style.
                range.pasteHTML(string.Format("<a href=\"{0}\" title=\"{1}\"{2}>{3}</a>", Encode(link.Url), Encode(link.Toolip), strStyle, Encode(link.Text)));
            }
            else if (cmd is CCmdInsertPicture)
            {
                IPictureDesc picture = ((CCmdInsertPicture)cmd).PictureDesc;
                string strImage = string.Format("<img src=\"{0}\"{1}{2}{3}{4}{5}{6}{7}>", Encode(picture.Url), Attr("alt", picture.Tooltip), Attr("border", picture.Border),
                    Attr("hspace", picture.HSpace), Attr("vspace", picture.VSpace), Attr("align", picture.Align), Attr("width", picture.Width), Attr("height", picture.Height));
                // With a hyperlink, the image is wrapped in a link to it; Attr leaves out every
                // attribute whose value is null or empty.
                range.pasteHTML(string.IsNullOrEmpty(picture.Hyperlink) ? strImage : string.Format("<a href=\"{0}\">{1}</a>", Encode(picture.Hyperlink), strImage));
            }
            else if (cmd is CCmdInsertSpecialCharacter)
            {
                // Null when the menu closes without a choice, and then nothing is pasted.
                string strCharacter = ChooseSpecialCharacter();
                if (strCharacter != null)
                {
                    range.pasteHTML(strCharacter);
                }
            }
            else if (cmd is CCmdInsertPlaceholder)
            {
                // A clone of the prototype is serialised, so each insert carries its own copy of
                // the field description.
                Common.IPlaceholderDesc placeholder = ((CCmdInsertPlaceholder)cmd).PlaceholderDescPrototype.Clone();
                range.pasteHTML(m_support.GeneratePlaceholderHtmlCode(placeholder.DisplayName, CPlaceholderHelper.PlaceholderToBlob(placeholder)));
            }
            else if (cmd is CCmdInsertRemoveTextTag)
            {
                // Wraps the selected HTML in an open and a close remove-text tag and pastes the
                // result over the selection; an empty selection gives just the two tags.
                range.pasteHTML(m_support.GenerateRtOpenTagHtmlCode(CPlaceholderHelper.PlaceholderToBlob(new PlaceholderRtOpenTag())) + range.htmlText
                    + m_support.GenerateRtCloseTagHtmlCode(CPlaceholderHelper.PlaceholderToBlob(new PlaceholderRtCloseTag())));
            }
        }

        /// <summary>
        /// Builds a table of Rows by Cols cells, each holding a non-breaking space, so 2 rows and 3
        /// columns give two tr of three td each; empty attributes are dropped, and colours are
        /// added only when set.
        /// </summary>
        private static string TableHtml(ITableDesc table)
        {
            StringBuilder html = new StringBuilder("<table");
            html.Append(Attr("align", table.Align)).Append(Attr("border", table.BorderSize)).Append(Attr("cellspacing", table.CellSpacing))
                .Append(Attr("cellpadding", table.CellPadding)).Append(Attr("width", Size(table.Width))).Append(Attr("height", Size(table.Height)))
                .Append(Attr("background", table.BackgroundPicturePath));
            if (!table.BorderColor.IsEmpty)
            {
                html.Append(Attr("bordercolor", ColorTranslator.ToHtml(table.BorderColor)));
            }
            if (!table.BackgroundColor.IsEmpty)
            {
                html.Append(Attr("bgcolor", ColorTranslator.ToHtml(table.BackgroundColor)));
            }
            html.Append('>');
            for (int row = 0; row < table.Rows; row++)
            {
                html.Append("<tr>");
                for (int column = 0; column < table.Cols; column++)
                {
                    html.Append("<td>&nbsp;</td>");
                }
                html.Append("</tr>");
            }
            return html.Append("</table>").ToString();
        }

        private static string Size(KeyValuePair<string, bool> size)
        {
            // Width or height as text, with % when the flag is set: (50, true) gives 50%, (300,
            // false) gives 300, and an empty key gives null, which Attr drops.
            return string.IsNullOrEmpty(size.Key) ? null : size.Key + (size.Value ? "%" : string.Empty);
        }

        private static string Attr(string strName, string strValue)
        {
            // A null or empty value gives no attribute at all; any other is encoded inside double
            // quotes after a leading space.
            return string.IsNullOrEmpty(strValue) ? string.Empty : string.Format(" {0}=\"{1}\"", strName, Encode(strValue));
        }

        private static string Encode(string strText)
        {
            // Null becomes empty text before encoding, so attribute and link text never fail on a
            // missing value.
            return System.Net.WebUtility.HtmlEncode(strText ?? string.Empty);
        }

        /// <summary>
        /// Shows a menu of special characters at the design view's top left and waits for it by
        /// pumping messages until it hides; one more DoEvents runs the messages still queued before
        /// chosen is read.
        /// </summary>
        private string ChooseSpecialCharacter()
        {
            string chosen = null;
            using (ContextMenuStrip menu = new ContextMenuStrip())
            {
                foreach (string character in new[] { "\u00a9", "\u00ae", "\u2122", "\u00a7", "\u00b6", "\u20ac", "\u2014" })
                {
                    string value = character;
                    // Each item's handler sets chosen to that item's own character.
                    menu.Items.Add(character, null, delegate { chosen = value; });
                }
                menu.Show(m_wndDesignView, Point.Empty);
                while (menu.Visible)
                {
                    Application.DoEvents();
                }
                Application.DoEvents();
            }
            return chosen;
        }

        /// <summary>
        /// Sends the design view's state to the tabs, shows the selected element in the property grid
        /// and highlights it.
        /// </summary>
        private void SendDesignState()
        {
            IHTMLDocument2 document = DesignDocument;
            // The state is read from the document with SignaturePart.Auto, and its selected object
            // description feeds the property grid.
            CCmdStateHtmlDesignView state = new CCmdStateHtmlDesignView(document, SignaturePart.Auto);
            m_wndProperties.SelectedObject = state.SelectedObjectDesc;
            // Sent with this form as sender, so OnCommand skips it for the autoresponder tab,
            // which is updated directly on the next line.
            CCommandDispatchers.Instance.Editor.SendCommand(this, state);
            m_autoresponderTab.OnUpdateCommandState(state);
        }

        private void OnElementChosen(object sender, EventArgs e)
        {
            // Items are boxed pairs of source index and label; any other selection, such as none,
            // changes nothing.
            KeyValuePair<int, string>? item = m_wndElements.SelectedItem as KeyValuePair<int, string>?;
            if (item == null)
            {
                return;
            }
            ClearHighlight();
            SelectElement(item.Value.Key);
            m_highlighter = new CHtmlControlsHighlighter(DesignDocument);
            // The grid's object, just set by SelectElement through SendDesignState, is the
            // description the highlighter works on; null means there is nothing to highlight.
            m_highlighted = (ISelectedObjectDesc)m_wndProperties.SelectedObject;
            if (m_highlighted != null)
            {
                m_unstyled = new List<IHTMLElement>();
                // Records every element without a style attribute before On adds styles, so
                // ClearHighlight knows which ones to strip again.
                foreach (IHTMLElement element in DesignDocument.all)
                {
                    if (element.getAttribute("style", 0) == null)
                    {
                        m_unstyled.Add(element);
                    }
                }
                m_highlighter.On(m_highlighted);
            }
        }

        /// <summary>
        /// Takes the highlight off the element chosen, so its own style is what the HTML holds: the
        /// elements that had no style attribute lose the empty one Off leaves.
        /// </summary>
        private void ClearHighlight()
        {
            if (m_highlighted != null)
            {
                m_highlighter.Off(m_highlighted);
                foreach (IHTMLElement element in m_unstyled)
                {
                    // Only elements that were unstyled before and now hold an empty style lose it;
                    // an element with a real style keeps it.
                    if ((string)element.getAttribute("style", 0) == string.Empty)
                    {
                        element.removeAttribute("style", 0);
                    }
                }
                m_highlighted = null;
            }
        }

        /// <summary>
        /// Lists the body's elements by tag, source index and text, to pick as the selection.
        /// </summary>
        private void FillElements()
        {
            // While an element is highlighted only its styles change: a design command takes the
            // highlight off before it edits.
            if (m_highlighted != null)
            {
                return;
            }
            m_wndElements.BeginUpdate();
            m_wndElements.Items.Clear();
            foreach (IHTMLElement element in DesignDocument.all)
            {
                // Lists only elements after the body in source order, which leaves out the head
                // and the body itself.
                if (element.sourceIndex > DesignDocument.body.sourceIndex)
                {
                    string strText = (element.innerText ?? string.Empty).Trim();
                    // The label is the tag, # and source index, then up to 40 characters of
                    // trimmed text, for example "P #12  Hello"; the key is the index
                    // OnElementChosen selects.
                    m_wndElements.Items.Add(new KeyValuePair<int, string>(element.sourceIndex,
                        string.Format("{0} #{1}  {2}", element.tagName, element.sourceIndex, strText.Length > 40 ? strText.Substring(0, 40) : strText)));
                }
            }
            // The list shows each pair's Value as its label.
            m_wndElements.DisplayMember = "Value";
            m_wndElements.EndUpdate();
        }

        /// <summary>
        /// Names a command for the log by its command name and value, field name or signature part
        /// where it has one, otherwise by its type name.
        /// </summary>
        private static string DescribeCommand(ICmd cmd)
        {
            if (cmd is CCmdInsertStadardIECommand)
            {
                return "IE command " + ((CCmdInsertStadardIECommand)cmd).CommandName;
            }
            if (cmd is CCmdInsertStadardIECommandValue)
            {
                return "IE command " + ((CCmdInsertStadardIECommandValue)cmd).CommandName + " " + ((CCmdInsertStadardIECommandValue)cmd).Value;
            }
            if (cmd is CCmdInsertPlaceholder)
            {
                return "insert dynamic field " + ((CCmdInsertPlaceholder)cmd).PlaceholderDescPrototype.DisplayName;
            }
            if (cmd is CCmdSignaturePartView)
            {
                return string.Format("signature part {0} {1}", ((CCmdSignaturePartView)cmd).Part, ((CCmdSignaturePartView)cmd).Visible ? "shown" : "hidden");
            }
            return cmd.GetType().Name;
        }
    }
}
