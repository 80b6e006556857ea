/*
 * Drives the example host's editor form end to end. Each test loads a small signature page, finds
 * ribbon buttons by caption or tooltip title and clicks them. It then inspects the design
 * document's body HTML, the source view's text and fields, or the property grid. Later tests
 * exercise single pieces directly: command-state objects, the style parser, the tag-position
 * helper, and a style clearer reached through reflection. xUnit creates a new class instance for
 * each test, so every test gets a fresh m_form, and Dispose releases it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using C2HtmlEditor.Common;
using C2HtmlEditor.Common.Commands;
using C2HtmlEditor.HTML;
using C2HtmlEditor.HTML.Commands;
using C2HtmlEditor.HTML.Controls;
using C2HtmlEditor.HTML.SourceView;
using C2HtmlEditor.HTML.Style;
using ER.Shared.Placeholders;
using ER.Shared.Placeholders.Utils;
using FluentUI;
using HtmlEditorHtmlExample;
using mshtml;
using TXTextControl;
using Xunit;

namespace HtmlEditorHtml.Tests
{
    /// <summary>
    /// The HTML part of the editor as the example host joins it: ribbon commands reach the design
    /// view's document or the source view, state goes back to the ribbon, and the slips mended.
    /// </summary>
    public class EditorTests : IDisposable
    {
        /// <summary>
        /// The paragraph is the selection target for most formatting tests. The cell's percentage
        /// width lets the cell-property test check that the width attribute survives an alignment
        /// change.
        /// </summary>
        private const string HTML = "<html><head></head><body><p>Kind regards</p><table width=\"100%\"><tr><td width=\"50%\">Phone</td></tr></table></body></html>";

        private readonly CEditorForm m_form = new CEditorForm(new CExampleStartupConfig(), HTML);

        public void Dispose()
        {
            m_form.Dispose();
        }

        private string BodyHtml
        {
            get { return m_form.DesignDocument.body.innerHTML; }
        }

        /// <summary>
        /// Depth-first search. An item that matches both the type and the predicate is returned
        /// before its children are searched. Groups are searched through Items and buttons through
        /// DropDownItems; any other item is a leaf. Returns null when nothing matches at any depth.
        /// </summary>
        private static T Find<T>(IEnumerable<RibbonItem> items, Func<T, bool> match) where T : RibbonItem
        {
            foreach (RibbonItem item in items)
            {
                if (item is T && match((T)item))
                {
                    return (T)item;
                }
                IEnumerable<RibbonItem> children = item is RibbonItemGroup ? ((RibbonItemGroup)item).Items : item is RibbonButton ? ((RibbonButton)item).DropDownItems : null;
                T found = children == null ? null : Find(children, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private T Item<T>(RibbonTab tab, string strName) where T : RibbonItem
        {
            // Searches every panel of the tab in order, matching a button by either its caption or
            // its tooltip title; the first match wins.
            return Find<T>(tab.Panels.SelectMany(p => p.Items), i => i.Text == strName || i.ToolTipTitle == strName);
        }

        private IHTMLElement Element(string strTag)
        {
            // First throws when no element has that tag. MSHTML reports tag names in upper case,
            // hence "P" and "TD".
            return m_form.DesignDocument.all.Cast<IHTMLElement>().First(e => e.tagName == strTag);
        }

        [Fact]
        public void BoldOnASelectedParagraphWrapsItAndChecksTheButton()
        {
            // Selecting by sourceIndex puts the whole paragraph into the design view's selection
            // before the command runs.
            m_form.SelectElement(Element("P").sourceIndex);
            Item<RibbonButton>(m_form.HtmlTab, "Bold").PerformClick();

            Assert.Contains("<p><b>Kind regards</b></p>", BodyHtml);
            // The button is looked up again and its Checked state read, showing that the state
            // update after the command reached the ribbon.
            Assert.True(Item<RibbonButton>(m_form.HtmlTab, "Bold").Checked);
        }

        [Fact]
        public void CenterAlignsTheParagraph()
        {
            m_form.SelectElement(Element("P").sourceIndex);
            Item<RibbonButton>(m_form.HtmlTab, "Center").PerformClick();

            Assert.Contains("<p align=\"center\">", BodyHtml);
            // After Center, the left-align button is expected to be unchecked, so the alignment
            // buttons act as a group.
            Assert.False(Item<RibbonButton>(m_form.HtmlTab, "Align Text Left").Checked);
        }

        [Fact]
        public void TheTableGridInsertsATableOfTheCellsPicked()
        {
            m_form.SelectElement(Element("P").sourceIndex);
            // SelectGrid(3, 2) picks a 3 by 2 cell area. The table is expected to land as the
            // paragraph's only child, with width "450".
            Item<RibbonButtonInsertTable>(m_form.HtmlTab, "Table").SelectGrid(3, 2);

            IHTMLElement table = Element("P").children is IHTMLElementCollection ? ((IHTMLElementCollection)Element("P").children).Cast<IHTMLElement>().Single() : null;
            Assert.Equal("450", ((IHTMLTable)table).width);
            // Splitting on "<td>" yields one more piece than there are occurrences, so Length - 1
            // counts the cells: 3 × 2 = 6. Only bare "<td>" tokens match, so the cells are
            // expected to carry no attributes.
            Assert.Equal(6, table.outerHTML.Split(new[] { "<td>" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void ADynamicFieldFromTheMenuIsInsertedAsAFieldSpan()
        {
            m_form.SelectElement(Element("P").sourceIndex);
            // The field menu entry is found by its caption. The inserted field is a span with id
            // C2Field whose alt attribute holds the serialized placeholder, which is decoded back
            // into a sender property here.
            Item<RibbonButton>(m_form.HtmlTab, "Title").PerformClick();

            IHTMLElement field = m_form.DesignDocument.all.Cast<IHTMLElement>().Single(e => e.id == "C2Field");
            Assert.Equal("{Title}", field.innerText);
            Assert.Equal("Title", ((PlaceholderSenderProperty)CPlaceholderHelper.PlaceholderFromBlob((string)field.getAttribute("alt", 0))).PropertyName);
        }

        [Fact]
        public void TheSourceViewEditsTheHtmlWithFieldsKeptAndUndoesAndGoesBack()
        {
            Item<RibbonButton>(m_form.HtmlTab, "Source").PerformClick();
            // The driver applies commands and insertions to the source view's text control;
            // InsertAt places the field at the given text.
            CControlHtmlSourceViewDriver source = new CControlHtmlSourceViewDriver(m_form.SourceView);
            source.InsertAt("Kind regards", new PlaceholderSenderProperty("Name"));
            Assert.Contains("{Name}", m_form.SourceView.Text);
            // Undo and then Redo leave the field in place, so switching back to Designer must
            // carry it into the design document.
            source.Command(new CCmdUndoRedo(UndoRedoCmd.Undo));
            Assert.DoesNotContain("{Name}", m_form.SourceView.Text);
            source.Command(new CCmdUndoRedo(UndoRedoCmd.Redo));

            Item<RibbonButton>(m_form.HtmlTab, "Designer").PerformClick();

            IHTMLElement field = m_form.DesignDocument.all.Cast<IHTMLElement>().Single(e => e.id == "C2Field");
            Assert.Equal("{Name}", field.innerText);
            // "Kind regards" is 12 characters, so this shows the field sits after the greeting
            // inside the same paragraph.
            Assert.Equal("Kind regards", field.parentElement.innerText.Substring(0, 12));
        }

        [Fact]
        public void TheSourceViewShowsNestedFormattingAroundAFieldAtOnce()
        {
            // A field span sits inside bold and two nested font tags. The source is expected to
            // show the innermost colour, Red, wrapped directly around the field text.
            string strHtml = "<html><head></head><body><p><b><font color=\"Black\"><font color=\"Red\"><span id=\"C2Field\" alt=\""
                + CPlaceholderHelper.PlaceholderToBlob(new PlaceholderMessageSubject()) + "\" atomicselection=\"true\">{Message Subject}</span></font></font></b></p></body></html>";
            string strSource = null;
            // The browser and the source view are created and disposed on their own thread. Join
            // with a 20 second limit turns a hang in Sync into a failed assertion instead of a
            // stuck run.
            Thread thread = new Thread(delegate()
            {
                using (IEWebBrowser.WebBrowser browser = new IEWebBrowser.WebBrowser())
                using (CControlHtmlSourceView view = new CControlHtmlSourceView())
                {
                    browser.DocumentText = strHtml;
                    view.Sync(browser);
                    strSource = view.Text;
                }
            });
            // A background thread does not keep the test process alive if Sync never returns.
            thread.IsBackground = true;
            thread.Start();

            Assert.True(thread.Join(TimeSpan.FromSeconds(20)), "Sync still runs after 20 s");
            Assert.Contains("<font color=\"Red\">{Message Subject}</font>", strSource);
        }

        [Fact]
        public void TheSourceViewOpensWithEachLineFromItsFirstCharacter()
        {
            using (CEditorForm form = new CEditorForm(new CExampleStartupConfig(), "<html><head></head><body>\n<p>Best regards from the Sales team</p>\n<p>Visit us</p>\n</body></html>"))
            {
                // The form must be shown and messages pumped so the source view has a layout. A
                // negative X for character 0 would mean the view opened scrolled sideways.
                form.Show();
                Item<RibbonButton>(form.HtmlTab, "Source").PerformClick();
                Application.DoEvents();

                Assert.True(form.SourceView.GetPositionFromCharIndex(0).X >= 0, "the first character is left of the view");
            }
        }

        [Fact]
        public void RemoveTextTagOnAWordInTheMiddleClosesRightAfterIt()
        {
            Item<RibbonButton>(m_form.HtmlTab, "Source").PerformClick();
            m_form.SourceView.Selection.Start = m_form.SourceView.Text.IndexOf("regards");
            m_form.SourceView.Selection.Length = "regards".Length;

            new CControlHtmlSourceViewDriver(m_form.SourceView).Command(new CCmdInsertRemoveTextTag());

            // The closing tag is expected directly after the selected word, not at the end of the
            // paragraph.
            Assert.Contains("<p>Kind {RT} regards{/RT}</p>", m_form.SourceView.Text);
        }

        [Fact]
        public void TheFieldMenusDeleteRemovesTheFieldWhole()
        {
            Item<RibbonButton>(m_form.HtmlTab, "Source").PerformClick();
            CControlHtmlSourceViewDriver source = new CControlHtmlSourceViewDriver(m_form.SourceView);
            source.InsertAt("Kind regards", new PlaceholderSenderProperty("Name"));
            TextField field = m_form.SourceView.TextFields.Single();
            // The caret is placed one character inside the field, not at its start. DeleteField
            // therefore has to find the field containing the caret and remove all of it, leaving
            // no partial "{Name".
            m_form.SourceView.Selection.Start = field.Start + 1;

            source.Command(new CCmdMisc(MiscCmd.DeleteField));

            Assert.Empty(m_form.SourceView.TextFields);
            Assert.DoesNotContain("{Name", m_form.SourceView.Text);
        }

        [Fact]
        public void ASelectedCellWithAPercentageWidthShowsAndChangesItsProperties()
        {
            m_form.SelectElement(Element("TD").sourceIndex);

            // Selecting the cell makes the property grid show a cell descriptor. The test checks
            // its type by name and sets HAlign through reflection. The td is then expected to gain
            // align="Right" and keep width 50%.
            object cell = m_form.Properties.SelectedObject;
            Assert.Equal("CObjectDescTableCell", cell.GetType().Name);
            cell.GetType().GetProperty("HAlign").SetValue(cell, HorizontalAlign.Right, null);
            Assert.Contains("<td width=\"50%\" align=\"Right\">", BodyHtml);
        }

        [Fact]
        public void SaveAndCloseCollectsTheEditedHtml()
        {
            m_form.SelectElement(Element("P").sourceIndex);
            Item<RibbonButton>(m_form.HtmlTab, "Italic").PerformClick();
            // Save & Close is expected to copy the design document's current HTML into SavedHtml,
            // including the italic applied just before.
            Item<RibbonButton>(m_form.HtmlTab, "Save & Close").PerformClick();

            Assert.Contains("<p><i>Kind regards</i></p>", m_form.SavedHtml);
        }

        [Fact]
        public void TheAutoresponderTabTakesTheStateItIsGiven()
        {
            // A check-state message for the HtmlSource item is expected to check the second button
            // of the tab's second panel.
            m_form.AutoresponderTab.OnUpdateCommandState(new CCmdStateCheckRibbonItem(EditorRibbonItems.HtmlSource, true));

            Assert.True(((RibbonButton)m_form.AutoresponderTab.Panels[1].Items[1]).Checked);
        }

        [Fact]
        public void TheHighlighterRestoresTheStylesItChanged()
        {
            IHTMLElement paragraph = Element("P");
            // An inline colour is set first, so the test can tell whether Off restores the
            // original style rather than clearing it. The expected value is that colour as the
            // style attribute reports it.
            paragraph.style.color = "#ff0000";
            m_form.SelectElement(paragraph.sourceIndex);
            CHtmlControlsHighlighter highlighter = new CHtmlControlsHighlighter(m_form.DesignDocument);
            ISelectedObjectDesc desc = (ISelectedObjectDesc)m_form.Properties.SelectedObject;

            // On sets the highlight background, which is checked here; Off must then undo only
            // what On changed.
            highlighter.On(desc);
            Assert.Equal("#fad382", paragraph.style.backgroundColor);
            highlighter.Off(desc);

            Assert.Equal("color: rgba(255, 0, 0, 1)", (string)paragraph.getAttribute("style", 0));
        }

        [Fact]
        public void AFieldSpanAllowsOnlyRemoveTextTags()
        {
            string strBlob = CPlaceholderHelper.PlaceholderToBlob(new PlaceholderSenderProperty("Name"));
            // A standalone HTMLDocument with one field span, selected as a text range, feeds the
            // design-view command state without the form.
            HTMLDocument document = new HTMLDocument("<body><span id=\"C2Field\" alt=\"" + strBlob + "\">{Name}</span></body>");
            IHTMLTxtRange range = (IHTMLTxtRange)document.selection.createRange();
            range.moveToElementText(document.all.Cast<IHTMLElement>().Single(e => e.tagName == "SPAN"));
            range.select();

            CCmdStateHtmlDesignView state = new CCmdStateHtmlDesignView(document, SignaturePart.Auto);

            // With a field selected, a remove-text tag may be inserted but no further dynamic
            // field.
            Assert.True(state.EnableInsertRemoveTextTag);
            Assert.False(state.EnableInsertDynamicFields);
        }

        [Fact]
        public void AnRtCloseFieldBlocksAnotherRemoveTextTag()
        {
            using (TextControl text = new TextControl())
            {
                // The field's Name holds the serialized RT close placeholder, the same blob form
                // the design view keeps in alt.
                text.TextFields.Add(new TextField("{/RT}") { Name = CPlaceholderHelper.PlaceholderToBlob(new PlaceholderRtCloseTag()) });

                // When the current field is the close tag, the state is expected to refuse another
                // remove-text tag.
                CCmdStateHtmlSourceView state = new CCmdStateHtmlSourceView(text.Text, text.Selection, text.TextFields.Single(), null, SignaturePart.Auto);

                Assert.False(state.EnableInsertRemoveTextTag);
            }
        }

        [Fact]
        public void AStyleKeepsPositionAndFloat()
        {
            // Both sides are compared after sorting, so the declaration order of ToString does not
            // matter. #ff0000 is expected to come out as the colour name Red, and position and
            // float are kept.
            Assert.Equal("color: Red;float: left;position: absolute;width: 10px;",
                SortDeclarations(new CHtmlStyle("position: absolute; float: left; color:#ff0000; width:10px").ToString()));
        }

        [Fact]
        public void AStyleReadsAnRgbColour()
        {
            // rgb(255,0,0) is expected to come out as upper-case hex #FF0000, while hex input in
            // the test above comes out as Red.
            Assert.Equal("color: #FF0000;", new CHtmlStyle("color: rgb(255,0,0);").ToString());
        }

        [Fact]
        public void EmptyTextIsOutsideAnyTag()
        {
            // Position 0 in an empty string is the boundary case: there is no character to
            // inspect.
            Assert.True(CHtmlTagsHelper.IsOutsideHtmlTag(string.Empty, 0));
        }

        [Fact]
        public void TheCaretAtTheEndOfAMultiLineTextIsOutsideAnyTag()
        {
            string text = "<p>Best regards</p>\r\n<p>Visit us</p>\r\nSales team";

            // The caret index counts each line break as one character, so it is 2 less than
            // text.Length here, one for each "\r\n" pair.
            Assert.True(CHtmlTagsHelper.IsOutsideHtmlTag(text, text.Replace("\r\n", "\n").Length));
        }

        [Fact]
        public void TheCaretAfterAClosingTagAtTheEndIsOutsideIt()
        {
            // "<p>Sales</p>" has 12 characters. Index 12 is past the final '>', so it counts as
            // outside. Index 10 falls within "</p>", so it does not.
            Assert.True(CHtmlTagsHelper.IsOutsideHtmlTag("<p>Sales</p>", 12));
            Assert.False(CHtmlTagsHelper.IsOutsideHtmlTag("<p>Sales</p>", 10));
        }

        [Fact]
        public void TheStyleClearerTakesBoldOffFields()
        {
            HTMLDocument document = new HTMLDocument("<body><p><span id=\"C2Field\" alt=\"x\" style=\"font-weight: bold; color: red\">{Name}</span></p></body>");
            // The clearer is looked up by name in the same assembly as CCmdStateHtmlDesignView,
            // constructed with the body element, and its Proceed overload is invoked through
            // reflection.
            Type clearer = typeof(CCmdStateHtmlDesignView).Assembly.GetType("C2HtmlEditor.HTML.CSelectionControlStyleClearer");
            object instance = Activator.CreateInstance(clearer, document.body);

            clearer.GetMethod("Proceed", new[] { typeof(CCmdInsertStadardIECommand) }).Invoke(instance, new object[] { new CCmdInsertStadardIECommand("Bold") });

            // Only font-weight is expected to be removed from the field span; the colour remains,
            // serialized as rgba.
            Assert.Contains("style=\"color: rgba(255, 0, 0, 1)\"", document.body.innerHTML);
        }

        private static string SortDeclarations(string strStyle)
        {
            // Splits on ';', dropping empty pieces, sorts the declarations by text and puts a ';'
            // back after each. Two styles with the same declarations then compare equal whatever
            // their order. Spaces after each ';' stay in the piece and take part in the sort.
            return string.Concat(strStyle.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(x => x).Select(x => x + ";"));
        }
    }
}
