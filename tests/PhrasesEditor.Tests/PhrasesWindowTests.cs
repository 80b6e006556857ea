/*
 * Drives the phrase categories window through its private handlers, invoked by name with Call, and
 * answers the dialogs they open with Answer. The constructor builds a database of three
 * categories, starts a watchdog that cancels stray message boxes, and opens the window on Spam. It
 * then pumps messages once so the grid is filled. Helpers read controls by field name, pick grid
 * rows by phrase text and select categories, pumping after each selection so the window's handlers
 * run. Dispose closes the window and fails the test if the watchdog had to close any box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C2WinUI;
using ER.Configuration;
using PhrasesEditor;
using Settings.Phrases;
using Xunit;
using static FormsTesting.CFormsDriver;

namespace PhrasesEditor.Tests
{
    /// <summary>
    /// The phrase categories window's jobs, through its own handlers, on a database of three
    /// categories (Spam opened, Profanity marked offensive).
    /// </summary>
    public class PhrasesWindowTests : IDisposable
    {
        /// <summary>
        /// The database handed to the window; the OK test checks that it is left unchanged while
        /// the window's Data holds the edits.
        /// </summary>
        readonly PhrasesDatabase m_database = new PhrasesDatabase();
        readonly CPhrasesMainWindow m_window;
        readonly List<string> m_unanswered = new List<string>();
        readonly Timer m_watchdog;

        public PhrasesWindowTests()
        {
            var spam = new PhrasesContainer("Spam");
            spam.Add(new Phrase("free money", EnumPhraseType.phraseExact, 60));
            spam.Add(new Phrase("winner", EnumPhraseType.phraseExact, 20));
            // The algorithm phrase has no text value; its row shows "Credit card number", and its
            // text cell can't be edited in the grid.
            spam.Add(new Phrase(new CPhraseDataAlgorithm(EnumPhraseAlgorithm.creditCardNumber), EnumPhraseType.phraseAlgorithm, 100));
            // Being marked offensive makes selecting this category ask a question first.
            var profanity = new PhrasesContainer("Profanity") { ContainsOffensiveLanguage = true };
            profanity.Add(new Phrase("damn", EnumPhraseType.phraseExact, 50));
            m_database.AddRange(new[] { spam, new PhrasesContainer("Finance"), profanity });

            // Started before the window opens, so a box raised while the window is being shown is
            // caught too.
            m_watchdog = CloseUnansweredBoxes(m_unanswered);
            m_window = new CPhrasesMainWindow(m_database, "Spam");
            m_window.Show();
            // Lets the window finish loading Spam's phrases before any test reads the grid.
            Application.DoEvents();
        }

        public void Dispose()
        {
            m_window.Dispose();
            m_watchdog.Dispose();
            // Checked last, so the window and timer are disposed even when a box went unanswered.
            Assert.Empty(m_unanswered);
        }

        ListViewEx Categories => Get<ListViewEx>(m_window, "m_wndListViewCategories");

        DataGridView Grid => Get<DataGridView>(m_window, "m_wndGridViewPhrases");

        /// <summary>
        /// Reads the window's working Data rather than m_database, so it sees edits made through
        /// the window.
        /// </summary>
        PhrasesContainer Container(string strName) => m_window.Data.Single(c => c.Name == strName);

        /// <summary>
        /// Sorted, so checks don't depend on the order in which the window keeps categories.
        /// </summary>
        string[] Names => m_window.Data.Select(c => c.Name).OrderBy(n => n).ToArray();

        /// <summary>
        /// Throws unless exactly one row has this text.
        /// </summary>
        DataGridViewRow Row(string strPhrase) => Grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Phrase"].Value == strPhrase);

        void Select(params string[] phrases)
        {
            Grid.ClearSelection();
            foreach (string strPhrase in phrases)
                Row(strPhrase).Selected = true;
        }

        void SelectCategory(string strName)
        {
            Categories.Items.Cast<ListViewItem>().Single(i => i.Text == strName).Selected = true;
            // Setting Selected runs the window's selection handler; pumping lets a question box it
            // raises be answered by a surrounding Answer.
            Application.DoEvents();
        }

        static void NameCategory(Form dialog, string strName)
        {
            Get<TextBox>(dialog, "m_wndName").Text = strName;
            dialog.DialogResult = DialogResult.OK;
        }

        static void EditPhrase(Form dialog, EnumPhraseType type, string strValue, int iScore)
        {
            var combo = Get<ComboBox>(dialog, "m_wndType");
            // Picks the type entry by its enum value rather than its position in the list.
            combo.SelectedItem = combo.Items.Cast<CComboBoxItemType>().Single(i => i.Type == type);
            Get<TextBox>(dialog, "m_wndValue").Text = strValue;
            Get<C2WinUI.Controls.C2NumericTextBox>(dialog, "m_wndNumericScore").Value = iScore;
            dialog.DialogResult = DialogResult.OK;
        }

        [Fact]
        public void AddCategoryRefusesAnEmptyOrTakenNameAndAddsANewOne()
        {
            using (var dlg = new CDlgCategoryNameEditor(new[] { "Spam" }.ToList()))
            {
                Assert.Equal("Enter the category name.", dlg.CheckName());
                Get<TextBox>(dlg, "m_wndName").Text = "spam";
                // The clash check ignores case: "spam" is refused because "Spam" exists.
                Assert.Equal("A category named 'spam' already exists.", dlg.CheckName());
            }

            // After OK, the new category is added and left selected.
            Answer("CDlgCategoryNameEditor", d => NameCategory(d, "Scams"), () => Call(m_window, "OnButtonClickedAddCategory", null, EventArgs.Empty));

            Assert.Equal(new[] { "Finance", "Profanity", "Scams", "Spam" }, Names);
            Assert.Equal("Scams", Categories.SelectedItems[0].Text);
        }

        [Fact]
        public void RemoveCategoryRemovesTheSelectedOneAndSelectsTheOneAbove()
        {
            // Profanity is offensive, so selecting it asks first; Yes lets the selection through,
            // and removal then acts on it.
            Answer("MessageBoxForm", box => box.DialogResult = DialogResult.Yes, () => SelectCategory("Profanity"));

            Call(m_window, "OnButtonClickedRemoveCategory", null, EventArgs.Empty);

            Assert.Equal(new[] { "Finance", "Spam" }, Names);
            // The category listed above the removed one receives the selection.
            Assert.Equal("Finance", Categories.SelectedItems[0].Text);
        }

        [Fact]
        public void RenameCategoryRenamesTheSelectedOne()
        {
            // Renames the opened Spam category; its three phrases move with it.
            Answer("CDlgCategoryNameEditor", d => NameCategory(d, "Junk"), () => Call(m_window, "m_wndMenuItemEditCategory_Click", null, EventArgs.Empty));

            Assert.Equal(new[] { "Finance", "Junk", "Profanity" }, Names);
            Assert.Equal(3, Container("Junk").Phrases.Count);
        }

        [Fact]
        public void OffensiveCategoryIsMarkedAndAsksBeforeItIsSelected()
        {
            SelectCategory("Finance");
            ((ToolStripMenuItem)Get<ContextMenuStrip>(m_window, "m_wndContextMenuCategory").Items[2]).Checked = true;
            Call(m_window, "OnMenuClickedOffensiveLanguage", null, EventArgs.Empty);
            Assert.True(Container("Finance").ContainsOffensiveLanguage);

            string strQuestion = null;
            // No keeps the previous category selected.
            Answer("MessageBoxForm", box => { strQuestion = MessageText(box); box.DialogResult = DialogResult.No; }, () => SelectCategory("Profanity"));
            Assert.Equal("This category contains offensive language. Do you want to proceed?", strQuestion);
            Assert.Equal("Finance", Categories.SelectedItems[0].Text);

            Answer("MessageBoxForm", box => box.DialogResult = DialogResult.Yes, () => SelectCategory("Profanity"));
            Assert.Equal("Profanity", Categories.SelectedItems[0].Text);
            // After Yes, the grid shows the offensive category's phrases.
            Assert.Equal("damn", Grid.Rows[0].Cells["Phrase"].Value);
        }

        [Fact]
        public void AddPhraseAddsItLowerCasedToTheCategory()
        {
            // Entered as "Act Now" and stored lower-cased, with its category set and its new row
            // selected.
            Answer("CDlgPhraseEditor", d => EditPhrase(d, EnumPhraseType.phraseExact, "Act Now", 35), () => Call(m_window, "OnMenuClickedInsertPhrase", null, EventArgs.Empty));

            Phrase phrase = Container("Spam").Phrases.Single(p => p.Value == "act now");
            Assert.Equal(35, phrase.Weight);
            Assert.Equal("Spam", phrase.Category);
            Assert.True(Row("act now").Selected);
        }

        [Fact]
        public void EditPhraseChangesItAndTheRowsTypeName()
        {
            Select("winner");

            Answer("CDlgPhraseEditor", d => EditPhrase(d, EnumPhraseType.phraseWildcard, "WIN*ER", 25), () => Call(m_window, "m_wndButtonEditPhrase_OnClicked", null, EventArgs.Empty));

            Phrase phrase = Container("Spam").Phrases.Single(p => p.Value == "win*er");
            Assert.Equal(EnumPhraseType.phraseWildcard, phrase.Type);
            Assert.Equal(25, phrase.Weight);
            // The bound row's TypeName column shows the new type's display name.
            Assert.Equal("Wildcard", ((DataRowView)Row("win*er").DataBoundItem).Row["TypeName"]);
        }

        [Fact]
        public void EditSeveralPhrasesGivesThemOneScore()
        {
            Select("free money", "winner");

            // The multi-edit score goes to both selected phrases, while the algorithm phrase keeps
            // 100.
            Answer("CDlgMultiplePhrasesEdit", d => { Get<TextBox>(d, "m_wndNumericScore").Text = "55"; d.DialogResult = DialogResult.OK; }, () => Call(m_window, "OnMenuItemEdit", null, EventArgs.Empty));

            Assert.Equal(new[] { 55, 55, 100 }, Container("Spam").Phrases.Select(p => p.Weight));
        }

        [Fact]
        public void RemovePhraseRemovesTheSelectedRowsAndCopesWithNoSelection()
        {
            Select("free money", "winner");
            Call(m_window, "OnMenuClickedRemovePhrase", null, EventArgs.Empty);

            Assert.Equal(EnumPhraseType.phraseAlgorithm, Container("Spam").Phrases.Single().Type);
            Grid.ClearSelection();
            // Called directly with nothing selected; the test passes as long as this doesn't
            // throw.
            Call(m_window, "RemovePhraseInfo", Container("Spam"), false, -1);
        }

        void ClickMenu(string strItem)
        {
            // The handler builds row 0's context menu, and the item is then clicked by its text.
            var args = new DataGridViewRowContextMenuStripNeededEventArgs(0);
            Call(m_window, "m_wndGridViewPhrases_OnContextMenuStripNeeded", Grid, args);
            args.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == strItem).PerformClick();
        }

        [Fact]
        public void CopyOrCutThenPasteIntoAnotherCategory()
        {
            Select("winner");
            ClickMenu("Copy");
            SelectCategory("Finance");
            // Ctrl+V pastes the copied winner into Finance.
            Call(m_window, "m_wndRadGridViewPhrases_KeyUp", Grid, new KeyEventArgs(Keys.Control | Keys.V));
            SelectCategory("Spam");
            Select("free money");
            Call(m_window, "m_wndRadGridViewPhrases_KeyUp", Grid, new KeyEventArgs(Keys.Control | Keys.X));
            SelectCategory("Finance");
            ClickMenu("Paste");

            // Cut removed free money from Spam; the null is the algorithm phrase, which has no
            // text value.
            Assert.Equal(new[] { "winner", null }, Container("Spam").Phrases.Select(p => p.Value));
            Assert.Equal(new[] { "winner", "free money" }, Container("Finance").Phrases.Select(p => p.Value));
            // Pasted phrases take the name of the category they land in.
            Assert.All(Container("Finance").Phrases, p => Assert.Equal("Finance", p.Category));
        }

        [Fact]
        public void InGridEditTakesTextAndScoresFrom0To100Only()
        {
            Grid.CurrentCell = Row("winner").Cells["Score"];
            Grid.BeginEdit(true);
            // 150 lies outside 0 to 100, so EndEdit refuses it; 45 is accepted next.
            Grid.EditingControl.Text = "150";
            Assert.False(Grid.EndEdit());
            Grid.EditingControl.Text = "45";
            Assert.True(Grid.EndEdit());
            Grid.CurrentCell = Row("winner").Cells["Phrase"];
            Grid.BeginEdit(true);
            Grid.EditingControl.Text = "big winner";
            Assert.True(Grid.EndEdit());
            Grid.CurrentCell = Row("Credit card number").Cells["Phrase"];

            // The algorithm phrase's text cell is read-only, so BeginEdit returns false.
            Assert.False(Grid.BeginEdit(true));
            // Index 1 is the winner phrase, now holding both the new text and the new score.
            Phrase phrase = Container("Spam").Phrases[1];
            Assert.Equal("big winner", phrase.Value);
            Assert.Equal(45, phrase.Weight);
        }

        [Fact]
        public void OkReturnsTheEditedCopyAndHelpPointsAtTheWindowsPage()
        {
            Select("winner");
            Call(m_window, "OnMenuClickedRemovePhrase", null, EventArgs.Empty);
            Call(m_window, "OnOK", null, EventArgs.Empty);

            Assert.Equal(DialogResult.OK, m_window.DialogResult);
            // The removal lives only in the window's Data, which has 2 phrases; the database
            // passed in still has 3.
            Assert.Equal(2, Container("Spam").Phrases.Count);
            Assert.Equal(3, m_database.Single(c => c.Name == "Spam").Phrases.Count);
            // The help button's link must match the configured page for this window.
            Assert.Equal(CHelpConfigLoader.Load().PhrasesEditorMainWindowHelp, Get<C2WinUI.Controls.C2ButtonHelp>(m_window, "m_wndButtonHelp").NavigationUrl);
        }
    }
}
