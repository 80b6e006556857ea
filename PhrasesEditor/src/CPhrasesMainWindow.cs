/*
 * Runs a dialog for editing a phrase database: categories appear in a list on the left, and the
 * phrases of the selected category appear in a grid bound to an in-memory DataTable. The
 * constructor runs the passed database through CObjectCloner.ProceedWcf and works only on the
 * result, which Data returns once the user presses OK. Choosing a category rebuilds the table from
 * that category's container. Every grid row carries its Phrase object in the PhraseObject column
 * (index 5), so adding, editing, removing and pasting always update both the container's phrase
 * list and the matching table row. Cut, copy and paste go through a clipboard object owned by this
 * form, shared by the keyboard shortcuts and the grid's context menu.
 */
namespace PhrasesEditor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    using System.Data;

    using C2;
    using C2Common;
    using C2WinUI;

    /// <summary>
    /// Modal editor form; its grid column indexes, used throughout by number, come from the column
    /// order set in CreateTablePhrase.
    /// </summary>
    public class CPhrasesMainWindow : Form, IPersistWindow
    {
        #region IPersistWindow Members
        /// <summary>
        /// Fixed identifier string, the same for every instance of this window.
        /// </summary>
        public string PersistWindowID
        {
            get
            {
                return "{292CE449-21E2-481c-846C-201B65A14264}";
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Order matters: the data and clipboard are set first, InitializeComponent then creates
        /// the controls that the Mono menu, the help button and CreateTablePhrase all touch. The
        /// categoryName argument is only stored here; OnLoad uses it to preselect a category.
        /// </summary>
        public CPhrasesMainWindow(Settings.Phrases.PhrasesDatabase data, string categoryName)
        {
            // Every later edit, including category and phrase changes, acts on this result and
            // never on the data argument directly.
            m_data = CObjectCloner<Settings.Phrases.PhrasesDatabase>.ProceedWcf(data);
            m_clipboard = new CClipBoard();
            m_categoryName = categoryName;

            InitializeComponent();
            // Mono's grid raises no RowContextMenuStripNeeded; there the grid's own menu, with the
            // same items, is shown instead.
            if (null != System.Type.GetType("Mono.Runtime"))
                m_wndGridViewPhrases.ContextMenuStrip = prepareContextMenuStrip();
            // The help button's target comes from the help configuration loaded at construction
            // time.
            m_wndButtonHelp.NavigationUrl = ER.Configuration.CHelpConfigLoader.Load().PhrasesEditorMainWindowHelp;            

            m_persistWindowState = new CPersistWindowState(this);

            // Must follow InitializeComponent because it binds the grid to the table, and must run
            // before OnLoad, which sorts by m_phraseColumn and reads grid columns by index.
            CreateTablePhrase();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The working database with all edits made in this dialog; callers read it after the
        /// dialog returns OK.
        /// </summary>
        public Settings.Phrases.PhrasesDatabase Data
        {
            get
            {
                return m_data;
            }
        }
        #endregion

        #region Overide methods
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);

                m_listCategoriesSortHelper = new CListViewColumnSortHelper();
                // The helper sorts the category list by its first column, ascending.
                m_listCategoriesSortHelper.Attach(m_wndListViewCategories, 0, SortOrder.Ascending);

                // Sorting here by the Phrase column gives later calls to EditPhrase a SortedColumn
                // to re-sort with.
                m_wndGridViewPhrases.Sort(m_wndGridViewPhrases.Columns[m_phraseColumn.ColumnName], ListSortDirection.Ascending);

                foreach (Settings.Phrases.PhrasesContainer item in m_data)
                {
                    AddContainerToList(item);
                }

                if (m_wndListViewCategories.Items.Count > 0)
                {
                    // Selecting an item raises SelectedIndexChanged, which reloads the grid for
                    // this category and updates the group title.
                    m_wndListViewCategories.Items[0].Selected = true;

                    m_wndButtonRemoveCategory.Enabled = true;
                }
                else
                {
                    m_wndButtonRemoveCategory.Enabled = false;
                }

                // FindItemWithText matches items whose text begins with the given string, so the
                // first category starting with m_categoryName is chosen; MultiSelect is false, so
                // this replaces the earlier selection.
                ListViewItem item1 = m_wndListViewCategories.FindItemWithText(this.m_categoryName);

                if (item1 != null)
                {
                    item1.Selected = true;
                }

                // The grid columns follow the table order Id(0), Type(1), Phrase(2), TypeName(3),
                // Score(4), PhraseObject(5); hiding 0, 3 and 5 leaves only the type image, the
                // phrase text and the score visible.
                m_wndGridViewPhrases.Columns[0].Visible = false;
                m_wndGridViewPhrases.Columns[3].Visible = false;
                m_wndGridViewPhrases.Columns[5].Visible = false;

                // Columns 1 (type image) and 4 (score) keep a fixed width of 60 so only the phrase
                // column stretches under the grid's Fill mode.
                m_wndGridViewPhrases.Columns[1].Width = 60;
                m_wndGridViewPhrases.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

                m_wndGridViewPhrases.Columns[4].Width = 60;
                m_wndGridViewPhrases.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// The container is kept in the item's Tag, which is how GetSelectedContaier and
        /// RemoveCategory find it again; the returned index is read from the added item so it
        /// reflects where the list placed it.
        /// </summary>
        private int AddContainerToList(Settings.Phrases.PhrasesContainer container)
        {
            ListViewItem item = new ListViewItem(container.Name);
            item.Tag = container;

            return m_wndListViewCategories.Items.Add(item).Index;
        }
        /// <summary>
        /// Adds one phrase inside a BeginLoadData/EndLoadData pair and returns the new row's Id,
        /// which OnMenuClickedInsertPhrase uses to find and select the row in the sorted grid.
        /// </summary>
        private int AddPhraseToList(Settings.Phrases.Phrase phrase)
        {
            m_tabelPhrase.BeginLoadData();

            int id = AddPhraseToTable(phrase);

            m_tabelPhrase.EndLoadData();

            return id;
        }

        /// <summary>
        /// Loads a whole container in one load-data batch and returns the index of the last table
        /// row, for example 2 after loading three phrases into an empty table.
        /// </summary>
        private int AddPhraseListToList(Settings.Phrases.PhrasesContainer container)
        {
            m_tabelPhrase.BeginLoadData();

            foreach (Settings.Phrases.Phrase phrase in container.Phrases)
            {
                AddPhraseToTable(phrase);
            }

            m_tabelPhrase.EndLoadData();

            return m_tabelPhrase.Rows.Count - 1;
        }

        /// <summary>
        /// Builds one table row from a phrase: the display text, a type image and a type name
        /// chosen by phrase type, the weight as score, and the Phrase object itself. A phrase type
        /// not matched by the switch leaves Type and TypeName unset.
        /// </summary>
        private int AddPhraseToTable(Settings.Phrases.Phrase phrase)
        {
            DataRow row = m_tabelPhrase.NewRow();

            // Algorithm phrases show their Data converted to text; all other types show Value;
            // both are trimmed, so the cell may differ from the stored value by surrounding
            // spaces.
            row["Phrase"] = phrase.Type == Settings.Phrases.EnumPhraseType.phraseAlgorithm ? phrase.Data.ToString().Trim() : phrase.Value.Trim();

            switch (phrase.Type)
            {
                case Settings.Phrases.EnumPhraseType.phraseWildcard:
                    row["TypeName"] = Properties.Resources.IDS_PHRASE_TYPE_WILDCARD;
                    row["Type"] = Properties.Resources.masked_txt_62x26;
                    break;

                case Settings.Phrases.EnumPhraseType.phraseRegex:
                    row["TypeName"] = Properties.Resources.IDS_PHRASE_TYPE_REGEX;
                    row["Type"] = Properties.Resources.reg_exp_62x26;
                    break;

                case Settings.Phrases.EnumPhraseType.phraseExact:
                    row["TypeName"] = Properties.Resources.IDS_PHRASE_TYPE_EXACT;
                    row["Type"] = Properties.Resources.exact_phrase_16x16;
                    break;

                case Settings.Phrases.EnumPhraseType.phraseAlgorithm:
                    row["TypeName"] = Properties.Resources.IDS_PHRASE_TYPE_ALGORITHM;
                    row["Type"] = Properties.Resources.algorithm;
                    break;
            }

            // Score holds the phrase weight; CellValidating keeps later grid edits of it between 0
            // and 100.
            row["Score"] = phrase.Weight;
            // Keeping the object in the row lets every handler go from a grid row back to the
            // exact Phrase held in the container.
            row["PhraseObject"] = phrase;

            m_tabelPhrase.Rows.Add(row);

            // last will be our phrase
            return (int)row["Id"];
        }

        /// <summary>
        /// Rebuilds the table for one container. With null it only clears the table and disables
        /// remove and edit, leaving the add button as it was.
        /// </summary>
        private void ReloadPhrasesList(Settings.Phrases.PhrasesContainer container)
        {
            if (m_tabelPhrase.Rows.Count > 0)
            {
                m_tabelPhrase.Rows.Clear();
            }

            if (null == container)
            {
                m_wndButtonRemovePhrase.Enabled = false;
                m_wndButtonEditPhrase.Enabled = false;

                return;
            }

            // The returned row index is not needed here; the grid picks up the rows through its
            // binding.
            AddPhraseListToList(container);

            if (m_wndGridViewPhrases.Rows.Count > 0)
            {
                m_wndGridViewPhrases.ClearSelection();
                // Row 0 is the first row in the grid's current sort order, not necessarily the
                // container's first phrase.
                m_wndGridViewPhrases.Rows[0].Selected = true;
            }

            m_wndButtonAddPhrase.Enabled = true;

            // Remove and edit are enabled only when the category has at least one phrase; add is
            // always enabled once a category is shown.
            if (m_wndGridViewPhrases.Rows.Count > 0)
            {
                m_wndButtonRemovePhrase.Enabled = true;
                m_wndButtonEditPhrase.Enabled = true;
            }
            else
            {
                m_wndButtonRemovePhrase.Enabled = false;
                m_wndButtonEditPhrase.Enabled = false;
            }
        }

        /// <summary>
        /// Creates the table the grid binds to. The order of the Columns.Add calls fixes the
        /// indexes that other methods read by number (ItemArray[0] for Id, ItemArray[3] for
        /// TypeName, ItemArray[5] for PhraseObject, grid columns 1, 2 and 4), so reordering them
        /// breaks those reads.
        /// </summary>
        private void CreateTablePhrase()
        {
            this.m_tabelPhrase = new DataTable();

            DataColumn colId = new DataColumn("Id", typeof(string));

            // Turning on AutoIncrement changes a non-integer column's type to Int32, which is why
            // AddPhraseToTable and OnMenuClickedInsertPhrase can cast Id to int; with seed 0 and
            // step 1 the first row added gets 0, the next 1.
            colId.AutoIncrement = true;
            colId.AutoIncrementSeed = 0;
            colId.AutoIncrementStep = 1;

            this.m_phraseColumn = new DataColumn("Phrase", typeof(string));

            DataColumn colType = new DataColumn("Type", typeof(System.Drawing.Bitmap));

            DataColumn colTypeName = new DataColumn("TypeName", typeof(string));
            DataColumn colScore = new DataColumn("Score", typeof(int));

            DataColumn colPhraseObject = new DataColumn("PhraseObject", typeof(Settings.Phrases.Phrase));

            this.m_tabelPhrase.Columns.Add(colId);

            this.m_tabelPhrase.Columns.Add(colType);
            this.m_tabelPhrase.Columns.Add(this.m_phraseColumn);
            this.m_tabelPhrase.Columns.Add(colTypeName);
            this.m_tabelPhrase.Columns.Add(colScore);
            this.m_tabelPhrase.Columns.Add(colPhraseObject);


            // Binding with default settings makes the grid generate one column per table column in
            // the same order.
            this.m_wndGridViewPhrases.DataSource = m_tabelPhrase;
        }

        /// <summary>
        /// Returns the container behind the single selected category, or null when nothing is
        /// selected or the Tag does not hold a container.
        /// </summary>
        private Settings.Phrases.PhrasesContainer GetSelectedContaier()
        {
            if (m_wndListViewCategories.SelectedItems.Count <= 0)
            {
                return null;
            }

            return m_wndListViewCategories.SelectedItems[0].Tag as Settings.Phrases.PhrasesContainer;
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// The name dialog receives every existing category name. On OK a new empty container is
        /// appended to the database and to the list, then selected, which shows its empty phrase
        /// grid through the selection-changed handler.
        /// </summary>
        private void OnButtonClickedAddCategory(object sender, EventArgs e)
        {
            try
            {
                using (CDlgCategoryNameEditor dlg = new CDlgCategoryNameEditor(GetCategoriesList()))
                {
                    if (DialogResult.OK != dlg.ShowDialog())
                    {
                        return;
                    }

                    Settings.Phrases.PhrasesContainer container = new Settings.Phrases.PhrasesContainer(dlg.CategoryName);
                    m_data.Add(container);

                    int index = AddContainerToList(container);
                    ListViewItem item = m_wndListViewCategories.Items[index];
                    item.Selected = true;
                    item.Focused = true;
                    item.EnsureVisible();

                    // At least one category now exists, so removal is possible.
                    m_wndButtonRemoveCategory.Enabled = true;
                }
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        private void OnButtonClickedRemoveCategory(object sender, EventArgs e)
        {
            RemoveCategory();
        }

        /// <summary>
        /// SelectedIndexChanged also fires when an item is deselected; the null and count checks
        /// skip that case so the grid is only rebuilt for a real selection.
        /// </summary>
        private void OnCategoryIndexChanged(object sender, EventArgs e)
        {
            Settings.Phrases.PhrasesContainer container = GetSelectedContaier();

            if (null == container)
            {
                return;
            }

            if (m_wndListViewCategories.SelectedIndices.Count > 0)
            {
                ReloadPhrasesList(container);

                SetPhraesCount(container);
            }

        }

        /// <summary>
        /// Raised by the category list before the selection moves to e.Index. For a container
        /// flagged as containing offensive language it asks Yes/No, and answering No cancels the
        /// change; the prompt is skipped when e.Index equals the list's PreviousSelectedIndex.
        /// </summary>
        private void OnCategoryIndexChanging(object sender, ItemChangingEventArgs e)
        {
            Settings.Phrases.PhrasesContainer container = m_wndListViewCategories.Items[e.Index].Tag as Settings.Phrases.PhrasesContainer;

            if (null == container)
            {
                return;
            }

            if (container.ContainsOffensiveLanguage == true &&
                e.Index != m_wndListViewCategories.PreviousSelectedIndex)
            {
                if (MessageBox.Show("This category contains offensive language. Do you want to proceed?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Opens the phrase dialog for a new phrase, tags it with the selected category's name, and
        /// adds it to both the table and the container.
        /// </summary>
        private void OnMenuClickedInsertPhrase(object sender, EventArgs e)
        {
            Settings.Phrases.PhrasesContainer container = GetSelectedContaier();

            if (null == container)
            {
                return;
            }

            using (CDlgPhraseEditor dlg = new CDlgPhraseEditor())
            {
                if (DialogResult.OK != dlg.ShowDialog())
                {
                    return;
                }

                Settings.Phrases.Phrase phrase = dlg.Phrase;
                phrase.Category = container.Name;

                // The row is added first so its Id is known before searching the grid for it.
                int rowId = AddPhraseToList(phrase);

                container.Add(phrase);

                if (m_wndGridViewPhrases.Rows.Count > 0)
                {
                    m_wndGridViewPhrases.ClearSelection();

                    // The grid is sorted, so the new row may sit anywhere; rows are scanned for
                    // the one whose Id (ItemArray[0]) equals rowId, and only that row is selected.
                    foreach (DataGridViewRow row in m_wndGridViewPhrases.Rows)
                    {
                        DataRowView data = row.DataBoundItem as DataRowView;

                        if ((int)data.Row.ItemArray[0] == rowId)
                        {
                            int index = m_wndGridViewPhrases.Rows.IndexOf(row);
                            m_wndGridViewPhrases.Rows[index].Selected = true;
                            break;
                        }
                    }
                }

                m_wndButtonEditPhrase.Enabled = true;
                m_wndButtonRemovePhrase.Enabled = true;
                m_wndButtonAddPhrase.Enabled = true;

                // Refreshes the "Phrases - name (count)" group title with the new count.
                SetPhraesCount(container);
            }
        }

        private void OnMenuClickedRemovePhrase(object sender, EventArgs e)
        {
            RemovePhrase();
        }

        /// <summary>
        /// Items[2] is the "Contains offensive language" item (third in the AddRange order). It has
        /// CheckOnClick set, so its Checked state is already toggled when Click arrives and is
        /// copied straight to the container.
        /// </summary>
        private void OnMenuClickedOffensiveLanguage(object sender, EventArgs e)
        {
            Settings.Phrases.PhrasesContainer container = GetSelectedContaier();

            if (null == container)
            {
                return;
            }

            ToolStripMenuItem item = (ToolStripMenuItem)m_wndContextMenuCategory.Items[2];

            container.ContainsOffensiveLanguage = item.Checked;
        }

        /// <summary>
        /// Setting DialogResult closes the modal form with OK; Cancel is handled by the form's
        /// CancelButton instead.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Opens the single-phrase editor for a double-clicked data row; RowIndex below 0 is the
        /// header row and is ignored.
        /// </summary>
        private void m_wndRadGridViewPhrases_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0)
                {
                    return;
                }

                DataGridViewRow rowInfo = m_wndGridViewPhrases.Rows[e.RowIndex];

                if (null == rowInfo.DataBoundItem as DataRowView)
                {
                    return;
                }

                EditPhrase(rowInfo);

            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        /// <summary>
        /// Accepts an edit of column 4 (Score) only when the text parses as an integer from 0 to
        /// 100. For example "50" passes, while "150" or "abc" sets e.Cancel and keeps the editor
        /// open. Other columns are not checked.
        /// </summary>
        private void m_wndRadGridViewPhrases_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                DataGridViewRow rowInfo = m_wndGridViewPhrases.Rows[e.RowIndex];

                Object newFormatedValue = e.FormattedValue;

                if (4 != e.ColumnIndex)
                {
                    return;
                }

                int temp = 0;

                if (int.TryParse(Convert.ToString(newFormatedValue), out temp))
                {
                    if ((0 <= temp) && (100 >= temp))
                    {
                        return;
                    }
                }

                e.Cancel = true;
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        /// <summary>
        /// Copies a finished cell edit back into the Phrase object held in column 5, since the
        /// table cell and the object are separate. Column 2 updates the phrase text except for
        /// algorithm phrases (whose text edits CellBeginEdit already blocks), and column 4 updates
        /// the weight.
        /// </summary>
        private void m_wndRadGridViewPhrases_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridViewRow rowInfo = m_wndGridViewPhrases.Rows[e.RowIndex];

                Settings.Phrases.Phrase phrase = (Settings.Phrases.Phrase)((DataRowView)rowInfo.DataBoundItem).Row.ItemArray[5];

                Settings.Phrases.PhrasesContainer container = GetSelectedContaier();

                Object newCellValue = rowInfo.Cells[e.ColumnIndex].Value;

                if ((2 == e.ColumnIndex) &&
                    (phrase.Type != Settings.Phrases.EnumPhraseType.phraseAlgorithm))
                {
                    if (newCellValue is string)
                    {
                        phrase.Value = (string)newCellValue;
                    }
                }
                else if (4 == e.ColumnIndex &&
                         (int)newCellValue <= 100)
                {
                    phrase.Weight = (int)newCellValue;
                }

            }
            catch (Exception error)
            {
                HandleException(error);
            }

        }

        /// <summary>
        /// With one selected row it opens the full phrase editor; with several it opens the
        /// multi-edit dialog, which sets a single score on all of them. It does nothing when no row
        /// is selected.
        /// </summary>
        private void OnMenuItemEdit(object sender, EventArgs e)
        {
            try
            {
                if (m_wndGridViewPhrases.SelectedRows.Count == 0)
                {
                    return;
                }

                if (m_wndGridViewPhrases.SelectedRows.Count == 1)
                {
                    EditPhrase(m_wndGridViewPhrases.SelectedRows[0]);

                    return;
                }
                {
                    // Reached only when more than one row is selected, because the single-row
                    // branch returns.
                    DataGridViewSelectedRowCollection selectedRows = m_wndGridViewPhrases.SelectedRows;

                    EditPhrases(selectedRows);
                }
                
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        private void OnMenuItemDelete(object sender, EventArgs e)
        {
            RemovePhrase();
        }

        private void OnMenuItemPaste(object sender, EventArgs e)
        {
            try
            {
                PastePhrase();
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        private void OnMenuItemCut(object sender, EventArgs e)
        {
            try
            {
                CutPhrase();
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        private void OnMenuItemCopy(object sender, EventArgs e)
        {
            try
            {
                CopyPhrase();
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        private void m_wndMenuItemEditCategory_Click(object sender, EventArgs e)
        {
            EditCategory();
        }

        private void m_wndMenuItemDeleteCategory_Click(object sender, EventArgs e)
        {
            RemoveCategory();
        }
        #endregion

        #region Write methods
        /// <summary>
        /// Writes the group title, for example "Phrases - Spam (3)" for a category named Spam with
        /// three phrases.
        /// </summary>
        private void SetPhraesCount(Settings.Phrases.PhrasesContainer container)
        {
            this.m_wndGroupPhrases.Text = string.Format( "Phrases - {0} ({1})", container.Name, container.Phrases.Count);
        }

        /// <summary>
        /// Replaces the clipboard contents with the selected phrases marked as Cut together with
        /// their source container, removes them from that container, and then removes their rows
        /// from the grid.
        /// </summary>
        private void CutPhrase()
        {
            Settings.Phrases.PhrasesContainer container = GetSelectedContaier();

            m_clipboard.Clear();

            DataGridViewSelectedRowCollection selectedRows = m_wndGridViewPhrases.SelectedRows;

            foreach (DataGridViewRow item in m_wndGridViewPhrases.SelectedRows)
            {
                Settings.Phrases.Phrase phrase = (Settings.Phrases.Phrase)((DataRowView)item.DataBoundItem).Row.ItemArray[5];

                m_clipboard.Add(phrase, EnumeActionType.Cut, container);

                container.Phrases.Remove(phrase);
            }

            foreach (DataGridViewRow row in selectedRows)
            {
                m_wndGridViewPhrases.Rows.Remove(row);
            }

            // The container has lost the cut phrases, so the count in the title drops accordingly.
            SetPhraesCount(container);


        }

        /// <summary>
        /// Replaces the clipboard contents with the selected phrases marked as Copy; the category
        /// and grid are left unchanged.
        /// </summary>
        private void CopyPhrase()
        {
            Settings.Phrases.PhrasesContainer container = GetSelectedContaier();

            m_clipboard.Clear();

            foreach (DataGridViewRow item in m_wndGridViewPhrases.SelectedRows)
            {
                Settings.Phrases.Phrase phrase = (Settings.Phrases.Phrase)((DataRowView)item.DataBoundItem).Row.ItemArray[5];

                m_clipboard.Add(phrase, EnumeActionType.Copy, container);
            }
        }

        /// <summary>
        /// Adds each phrase the clipboard's Paste returns for the selected category to both the
        /// table and the container. The title is refreshed even when the clipboard is empty.
        /// </summary>
        private void PastePhrase()
        {
            Settings.Phrases.PhrasesContainer container = GetSelectedContaier();

            if (m_clipboard.Count > 0)
            {
                foreach (Settings.Phrases.Phrase phrase in m_clipboard.Paste(container))
                {
                    AddPhraseToTable(phrase);

                    container.Add(phrase);
                }
            }

            SetPhraesCount(container);
        }

        /// <summary>
        /// Removes every selected phrase from the selected container and its row from the table,
        /// then lets RemovePhraseInfo restore the buttons, selection and title. The first selected
        /// row's index is saved beforehand because those rows are gone afterwards.
        /// </summary>
        private void RemovePhrase()
        {
            try
            {
                if (m_wndGridViewPhrases.Rows.Count < 1)
                {
                    return;
                }

                Settings.Phrases.PhrasesContainer phrasesContainer = GetSelectedContaier();

                bool isMultiSelect = (m_wndGridViewPhrases.SelectedRows.Count > 1);
                int indexSelectElement = -1;

                if (m_wndGridViewPhrases.SelectedRows.Count > 0)
                {
                    indexSelectElement = m_wndGridViewPhrases.SelectedRows[0].Index;
                }

                foreach (DataGridViewRow row in m_wndGridViewPhrases.SelectedRows)
                {
                    DataRowView rowDataSource = row.DataBoundItem as DataRowView;
                    Settings.Phrases.Phrase phrase = null;

                    // If a row's phrase cannot be read, or the phrase or category is null, the
                    // method stops at once; rows already handled stay removed and RemovePhraseInfo
                    // is not called.
                    try
                    {
                        phrase = (Settings.Phrases.Phrase)rowDataSource.Row.ItemArray[5];
                    }
                    catch
                    {
                        return;
                    }

                    if (phrase == null)
                    {
                        return;
                    }

                    Settings.Phrases.PhrasesContainer containerCategory = GetSelectedContaier();

                    if (containerCategory == null)
                    {
                        return;
                    }

                    containerCategory.Phrases.Remove(phrase);

                    // Removing the DataRow from the bound table is what makes the row disappear
                    // from the grid.
                    m_tabelPhrase.Rows.Remove(rowDataSource.Row);
                }

                RemovePhraseInfo(phrasesContainer, isMultiSelect, indexSelectElement);
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        /// <summary>
        /// Updates the UI after rows are removed. If the saved index still exists, that position
        /// (now the next row) is selected: removing row 2 of 5 leaves 4 rows and selects the new
        /// row 2. If the saved index equals the new count, the last row is selected: removing row 4
        /// of 5 selects row 3. When more rows vanished, for example saved index 4 and only 2 rows
        /// left, neither branch selects a row.
        /// </summary>
        private void RemovePhraseInfo(Settings.Phrases.PhrasesContainer phrasesContainer, bool isMultiSelect, int indexSelectElement)
        {
            if (m_wndGridViewPhrases.Rows.Count > 0)
            {
                m_wndButtonRemovePhrase.Enabled = true;
                m_wndButtonEditPhrase.Enabled = true;

                if (indexSelectElement >= 0 && m_wndGridViewPhrases.Rows.Count > indexSelectElement)
                {
                    m_wndGridViewPhrases.Rows[indexSelectElement].Selected = true;
                }
                else if (m_wndGridViewPhrases.Rows.Count == indexSelectElement)
                {
                    m_wndGridViewPhrases.Rows[indexSelectElement - 1].Selected = true;
                }
            }
            else
            {
                m_wndButtonRemovePhrase.Enabled = false;
                m_wndButtonEditPhrase.Enabled = false;
            }

            // After a multi-row removal the grid is scrolled so the selected row is the first one
            // shown.
            if (isMultiSelect && m_wndGridViewPhrases.SelectedRows.Count > 0)
            {
                m_wndGridViewPhrases.FirstDisplayedScrollingRowIndex = m_wndGridViewPhrases.SelectedRows[0].Index;
            }

            SetPhraesCount(phrasesContainer);
        }

        /// <summary>
        /// Removes the selected category from the database and the list without asking, then
        /// selects the item before it: removing index 2 selects index 1, and removing index 0
        /// selects the new index 0. When no category is left, the phrase and category buttons are
        /// disabled and the grid is cleared.
        /// </summary>
        private void RemoveCategory()
        {
            try
            {
                ListView.SelectedListViewItemCollection selectedItems = m_wndListViewCategories.SelectedItems;

                if (selectedItems.Count <= 0)
                {
                    return;
                }

                ListViewItem selectedItem = selectedItems[0];

                Settings.Phrases.PhrasesContainer container = selectedItem.Tag as Settings.Phrases.PhrasesContainer;

                if (null == container)
                {
                    return;
                }

                m_data.Remove(container);

                int removedItemIndex = selectedItem.Index;

                selectedItem.Remove();

                if (m_wndListViewCategories.Items.Count > 0)
                {
                    // Math.Max keeps the index at 0 when the first item was removed.
                    int index = Math.Max(0, removedItemIndex - 1);
                    m_wndListViewCategories.Items[index].Selected = true;
                }
                else
                {
                    m_wndButtonEditPhrase.Enabled = false;
                    m_wndButtonRemoveCategory.Enabled = false;
                    m_wndButtonAddPhrase.Enabled = false;
                    m_wndButtonRemovePhrase.Enabled = false;

                    ReloadPhrasesList(null);
                }
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        /// <summary>
        /// Renames the selected category. The name list passed to the dialog leaves out this item's
        /// own index, so its current name is not among the other names. After OK the container and
        /// list item get the new name and the list is re-sorted.
        /// </summary>
        private void EditCategory()
        {
            try
            {
                ListView.SelectedListViewItemCollection selectedItems = m_wndListViewCategories.SelectedItems;

                if (selectedItems.Count <= 0)
                {
                    return;
                }

                List<string> list = GetCategoriesList(m_wndListViewCategories.SelectedItems[0].Index);

                Settings.Phrases.PhrasesContainer container = GetSelectedContaier();

                using (CDlgCategoryNameEditor dlg = new CDlgCategoryNameEditor(container.Name, list))
                {
                    if (DialogResult.OK != dlg.ShowDialog(this))
                    {
                        return;
                    }

                    string categoryName = dlg.CategoryName;

                    container.Name = categoryName;

                    selectedItems[0].Text = categoryName;
                    selectedItems[0].Tag = container;
                    selectedItems[0].Selected = true;

                    // Re-sorting moves the renamed item to its place in name order.
                    m_wndListViewCategories.Sort();
                }
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        /// <summary>
        /// Applies the one score from the multi-edit dialog to every selected row, setting both the
        /// Phrase object's weight and the grid's Score cell so the two stay equal.
        /// </summary>
        private void EditPhrases(DataGridViewSelectedRowCollection selectedRows)
        {
            using (CDlgMultiplePhrasesEdit dlg = new CDlgMultiplePhrasesEdit())
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                foreach (DataGridViewRow item in selectedRows)
                {
                    DataRowView data = (DataRowView)item.DataBoundItem;
                    Settings.Phrases.Phrase phrase =  (Settings.Phrases.Phrase)data.Row.ItemArray[5];
                    phrase.Weight = dlg.Score;
                    item.Cells["Score"].Value = dlg.Score;
                }

                m_wndGridViewPhrases.Refresh();
            }
        }

        /// <summary>
        /// Opens the phrase dialog on the row's phrase and, after OK, writes the dialog's phrase
        /// text, type name, type image and weight back into the same row. The grid is then
        /// re-sorted with its current column and direction, because the new text can move the row.
        /// </summary>
        private void EditPhrase(DataGridViewRow rowInfo)
        {
            try
            {
                DataRowView data = (DataRowView)rowInfo.DataBoundItem;

                Settings.Phrases.Phrase phrase = (Settings.Phrases.Phrase)data.Row.ItemArray[5];

                using (CDlgPhraseEditor dlg = new CDlgPhraseEditor(phrase))
                {
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    phrase = dlg.Phrase;

                    // Uses the same text rule as AddPhraseToTable: Data for algorithm phrases,
                    // Value for all others, both trimmed.
                    string newValue = phrase.Type == Settings.Phrases.EnumPhraseType.phraseAlgorithm ? phrase.Data.ToString().Trim() : phrase.Value.Trim();

                    rowInfo.Cells["Phrase"].Value = newValue;

                    switch (phrase.Type)
                    {
                        case Settings.Phrases.EnumPhraseType.phraseWildcard:
                            data.Row["TypeName"] = Properties.Resources.IDS_PHRASE_TYPE_WILDCARD;

                            rowInfo.Cells["Type"].Value = Properties.Resources.masked_txt_62x26;
                            break;

                        case Settings.Phrases.EnumPhraseType.phraseRegex:
                            data.Row["TypeName"] = Properties.Resources.IDS_PHRASE_TYPE_REGEX;

                            rowInfo.Cells["Type"].Value = Properties.Resources.reg_exp_62x26;
                            break;

                        case Settings.Phrases.EnumPhraseType.phraseExact:
                            data.Row["TypeName"] = Properties.Resources.IDS_PHRASE_TYPE_EXACT;

                            rowInfo.Cells["Type"].Value = Properties.Resources.exact_phrase_16x16;
                            break;

                        case Settings.Phrases.EnumPhraseType.phraseAlgorithm:
                            data.Row["TypeName"] = Properties.Resources.IDS_PHRASE_TYPE_ALGORITHM;

                            rowInfo.Cells["Type"].Value = Properties.Resources.algorithm;
                            break;
                    }

                    rowInfo.Cells["Score"].Value = phrase.Weight;

                    ListSortDirection sortOrder = m_wndGridViewPhrases.SortOrder == SortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending;

                    m_wndGridViewPhrases.Sort(m_wndGridViewPhrases.SortedColumn, sortOrder);

                    // The row is found again by its text after sorting, so every row whose text
                    // equals newValue ends up selected.
                    foreach (DataGridViewRow item in m_wndGridViewPhrases.Rows)
                    {
                        item.Selected = item.Cells["Phrase"].Value.ToString() == newValue;
                    }

                    m_wndGridViewPhrases.Refresh();
                }
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        /// <summary>
        /// Hovering the type image (column 1) shows the type name held in the hidden TypeName
        /// column (ItemArray[3]).
        /// </summary>
        private void m_wndRadGridViewPhrases_ToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            DataGridViewRow rowInfo = m_wndGridViewPhrases.Rows[e.RowIndex];

            if (rowInfo != null && e.ColumnIndex == 1)
            {
                DataRowView data = (DataRowView)rowInfo.DataBoundItem;

                string typeValue = (string)data.Row.ItemArray[3];

                e.ToolTipText = string.Format("{0}", typeValue);
            }
        }

        private void m_wndListCategories_DoubleClick(object sender, EventArgs e)
        {
            EditCategory();
        }

        private void m_wndButtonEditPhrase_OnClicked(object sender, EventArgs e)
        {
            try
            {
                if (m_wndGridViewPhrases.SelectedRows.Count == 0)
                {
                    return;
                }

                if (m_wndGridViewPhrases.SelectedRows.Count == 1)
                {
                    EditPhrase(m_wndGridViewPhrases.SelectedRows[0]);

                    return;
                }
                {
                    DataGridViewSelectedRowCollection selectedRows = m_wndGridViewPhrases.SelectedRows;
                    EditPhrases(selectedRows);
                }            
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        /// <summary>
        /// Ctrl+C, Ctrl+V and Ctrl+X on the grid run copy, paste and cut; Return is ignored here,
        /// and errors are shown in a message box.
        /// </summary>
        private void m_wndRadGridViewPhrases_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {

                if (Keys.Return != e.KeyCode)
                {
                    if (true == e.Control && Keys.C == e.KeyCode)
                    {
                        CopyPhrase();
                    }
                    else if (true == e.Control && Keys.V == e.KeyCode)
                    {
                        PastePhrase();
                    }
                    else if (true == e.Control && Keys.X == e.KeyCode)
                    {
                        CutPhrase();
                    }
                }
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        /// <summary>
        /// Runs when the user deletes rows with the keyboard. It removes all selected rows and
        /// their phrases the same way RemovePhrase does, then cancels the grid's own deletion of
        /// the row, since the phrase and its DataRow were already removed above.
        /// </summary>
        private void m_wndRadGridViewPhrases_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            Settings.Phrases.PhrasesContainer phrasesContainer = GetSelectedContaier();

            bool isMultiSelect = (m_wndGridViewPhrases.SelectedRows.Count > 1);
            int indexSelectElement = -1;

            if (m_wndGridViewPhrases.SelectedRows.Count > 0)
            {
                indexSelectElement = m_wndGridViewPhrases.SelectedRows[0].Index;
            }

            foreach (DataGridViewRow row in m_wndGridViewPhrases.SelectedRows)
            {
                DataRowView rowDataSource = row.DataBoundItem as DataRowView;
                Settings.Phrases.Phrase phrase = null;

                try
                {
                    phrase = (Settings.Phrases.Phrase)rowDataSource.Row.ItemArray[5];
                }
                catch
                {
                    return;
                }

                if (phrase == null)
                {
                    return;
                }

                Settings.Phrases.PhrasesContainer containerCategory = GetSelectedContaier();

                if (containerCategory == null)
                {
                    return;
                }

                containerCategory.Phrases.Remove(phrase);

                m_tabelPhrase.Rows.Remove(rowDataSource.Row);
            }

            RemovePhraseInfo(phrasesContainer, isMultiSelect, indexSelectElement);

            // Without this cancel the grid would go on to remove the row itself after the table
            // had already dropped it.
            e.Cancel = true;
        }

        /// <summary>
        /// Supplies a newly built copy/cut/paste/edit/delete menu for a row that does not already
        /// have one.
        /// </summary>
        private void m_wndGridViewPhrases_OnContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            try
            {
                if (e.ContextMenuStrip != null)
                {
                    return;
                }

                e.ContextMenuStrip = prepareContextMenuStrip();
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }
        /// <summary>
        /// Blocks editing of the text cell (column 2) for algorithm phrases, whose cell shows Data
        /// converted to text rather than Value; other columns and phrase types stay editable.
        /// </summary>
        private void m_wndGridViewPhrases_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                DataRowView data = (DataRowView)m_wndGridViewPhrases.Rows[e.RowIndex].DataBoundItem;

                if (data == null)
                { 
                    return;
                }

                Settings.Phrases.Phrase phrase = (Settings.Phrases.Phrase)data.Row.ItemArray[5];

                if (phrase.Type == Settings.Phrases.EnumPhraseType.phraseAlgorithm)
                {
                    if (e.ColumnIndex == 2)
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        /// <summary>
        /// Builds the grid's context menu: Copy, Cut and Paste, a separator, then Edit and Delete.
        /// Each item calls the same handlers as the keyboard shortcuts and buttons. On Mono this
        /// menu is attached once to the grid; otherwise a new one is built on each request.
        /// </summary>
        private ContextMenuStrip prepareContextMenuStrip()
        {
            ContextMenuStrip contextMenu = new ContextMenuStrip();

            ToolStripMenuItem itemCopy = new ToolStripMenuItem("Copy");
            itemCopy.Image = Properties.Resources.copy_16x26;
            itemCopy.ImageAlign = ContentAlignment.MiddleCenter;
            itemCopy.TextImageRelation = TextImageRelation.ImageBeforeText;
            itemCopy.Click += new EventHandler(this.OnMenuItemCopy);

            ToolStripMenuItem itemCut = new ToolStripMenuItem("Cut");
            itemCut.Image = Properties.Resources.cut_16x16;
            itemCut.ImageAlign = ContentAlignment.MiddleCenter;
            itemCut.TextImageRelation = TextImageRelation.ImageBeforeText;
            itemCut.Click += new EventHandler(this.OnMenuItemCut);

            ToolStripMenuItem itemPaste = new ToolStripMenuItem("Paste");
            itemPaste.Image = Properties.Resources.paste_16x16;
            itemPaste.ImageAlign = ContentAlignment.MiddleCenter;
            itemPaste.TextImageRelation = TextImageRelation.ImageBeforeText;
            itemPaste.Click += new EventHandler(this.OnMenuItemPaste);

            ToolStripSeparator toolStripSeparator1 = new ToolStripSeparator();

            ToolStripMenuItem itemEdit = new ToolStripMenuItem("Edit");
            itemEdit.Image = Properties.Resources.edit_16x16;
            itemEdit.ImageAlign = ContentAlignment.MiddleCenter;
            itemEdit.TextImageRelation = TextImageRelation.ImageBeforeText;
            itemEdit.Click += new EventHandler(this.OnMenuItemEdit);

            ToolStripMenuItem itemDelete = new ToolStripMenuItem("Delete");
            itemDelete.Image = Properties.Resources.remove_16x16;
            itemDelete.ImageAlign = ContentAlignment.MiddleCenter;
            itemDelete.TextImageRelation = TextImageRelation.ImageBeforeText;
            itemDelete.Click += new EventHandler(this.OnMenuItemDelete);

            contextMenu.Items.Add(itemCopy);
            contextMenu.Items.Add(itemCut);
            contextMenu.Items.Add(itemPaste);

            contextMenu.Items.Add(toolStripSeparator1);
            contextMenu.Items.Add(itemEdit);
            contextMenu.Items.Add(itemDelete);

            return contextMenu;
        }

        /// <summary>
        /// Before the category menu opens, the offensive-language check mark is set from the
        /// selected container, so the toggle in OnMenuClickedOffensiveLanguage starts from the
        /// container's real state.
        /// </summary>
        private void m_wndContextMenuCategory_Opening(object sender, CancelEventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)m_wndContextMenuCategory.Items[2];

            Settings.Phrases.PhrasesContainer container = GetSelectedContaier();

            if (null == container)
            {
                return;
            }

            item.Checked = container.ContainsOffensiveLanguage;
        }
        #endregion

        #region Auxiliary methods
        /// <summary>
        /// Returns the text of every category item except the one at nSkipItemIndex; the default -1
        /// skips none. For example, items A, B, C with nSkipItemIndex 1 give A and C.
        /// </summary>
        private List<string> GetCategoriesList(int nSkipItemIndex = -1)
        {
            List<string> list = new List<string>();

            for (int i = 0; i < m_wndListViewCategories.Items.Count; i++)
            {
                if (i != nSkipItemIndex)
                {
                    list.Add(m_wndListViewCategories.Items[i].Text);
                }
            }

            return list;
        }

        /// <summary>
        /// Shows a failed command's message in a modal error box owned by this form, titled with
        /// the product name.
        /// </summary>
        private void HandleException(Exception exception)
        {
            MessageBox.Show
            (
                this,
                "Unable to execute this command.\r\n\r\n" + exception.Message,
                 
                ER.Configuration.CProductConfig.ProductName,

                MessageBoxButtons.OK,
                
                MessageBoxIcon.Hand
            );
        }

        #endregion

        #region Fields
        /// <summary>
        /// Holds the rows of the currently selected category only; it is cleared and refilled on
        /// each category change.
        /// </summary>
        private DataTable m_tabelPhrase;

        /// <summary>
        /// Clipboard for phrases owned by this form; cut, copy and paste use only this object.
        /// </summary>
        private CClipBoard m_clipboard;
        /// <summary>
        /// Created in OnLoad and detached in Dispose.
        /// </summary>
        private CListViewColumnSortHelper m_listCategoriesSortHelper;

        /// <summary>
        /// The working copy of the database edited by this dialog and returned by Data.
        /// </summary>
        private Settings.Phrases.PhrasesDatabase m_data;

        private CPersistWindowState m_persistWindowState;
        
        /// <summary>
        /// The Phrase column of m_tabelPhrase; OnLoad sorts the grid by its name.
        /// </summary>
        DataColumn m_phraseColumn;

        /// <summary>
        /// Name of the category to preselect in OnLoad.
        /// </summary>
        private string m_categoryName = string.Empty;

        private Color m_lineColor = Color.FromArgb(171, 172, 173);

        private System.Collections.ArrayList m_hoverButtons = new System.Collections.ArrayList();
        #endregion

        #region Disposer
        /// <summary>
        /// The sort helper is detached only on an explicit dispose when components exist, alongside
        /// disposing the components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();

                if (m_listCategoriesSortHelper != null)
                {
                    m_listCategoriesSortHelper.Detach();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer

        #region Contructor
        /// <summary>
        /// Creates and lays out all controls and wires their events. Layout is suspended on the
        /// containers and the grid is put in BeginInit while properties are set, then everything is
        /// resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(CPhrasesMainWindow));
            //
            // columnHeader1
            //
            System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader1.Text = "";
            columnHeader1.Width = 250;
            //
            // Type
            //
            this.Type = new DataGridViewImageColumn();
            this.Type.HeaderText = "Type";
            this.Type.Name = "Type";
            this.Type.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Type.Width = 50;

            //
            // Phrase
            //
            this.Phrase = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Phrase.HeaderText = "Phrase";
            this.Phrase.Name = "Phrase";

            //
            // Weight
            //
            this.Weight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Weight.HeaderText = "Weight";
            this.Weight.Name = "Weight";

            DataGridViewCellStyle cellParam1 = new DataGridViewCellStyle();
            cellParam1.Alignment = DataGridViewContentAlignment.MiddleRight;
            
            this.Weight.DefaultCellStyle = cellParam1;
            
            //
            // Header bar
            //

            this.m_wndHeaderBar = new C2WinControls.Theme2007.CCltrDialogHeaderBar();

            this.m_wndHeaderBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_wndHeaderBar.BackColor = Color.Transparent;
            this.m_wndHeaderBar.BackgroundImage = Properties.Resources.dialog_bg;
           
            this.m_wndHeaderBar.Location = new Point(0, -1);
            this.m_wndHeaderBar.Name = "m_wndHeaderBar";
            this.m_wndHeaderBar.Size = new System.Drawing.Size(644, 18);
            this.m_wndHeaderBar.TabIndex = 3;
            this.m_wndHeaderBar.TabStop = false;

            //
            // Line
            //

            this.m_wndSeparatorHorizontal = new C2WinUI.Controls.C2SeparatorHorizontal();

            this.m_wndSeparatorHorizontal.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_wndSeparatorHorizontal.BrushColor = Color.FromArgb(206, 209, 211);
            this.m_wndSeparatorHorizontal.Location = new Point(13, 100);
            this.m_wndSeparatorHorizontal.Name = "m_wndSeparatorHorizontal";
            this.m_wndSeparatorHorizontal.PenDashStyle = DashStyle.Dot;
            this.m_wndSeparatorHorizontal.Size = new System.Drawing.Size(618, 2);
            this.m_wndSeparatorHorizontal.TabIndex = 4;

            this.m_wndContextMenuCategory = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_wndMenuItemEditCategory = new System.Windows.Forms.ToolStripMenuItem();
            this.m_wndMenuItemDeleteCategory = new System.Windows.Forms.ToolStripMenuItem();
            this.m_wndMenuItemOffensiveLanguage = new System.Windows.Forms.ToolStripMenuItem();
            //
            // Context Menu Category
            //

            m_wndContextMenuCategory.Items.AddRange(new ToolStripItem[] { m_wndMenuItemEditCategory, m_wndMenuItemDeleteCategory, m_wndMenuItemOffensiveLanguage });
            m_wndContextMenuCategory.Name = "m_wndContextMenuCategory";
            m_wndContextMenuCategory.Size = new System.Drawing.Size(225, 74);
            m_wndContextMenuCategory.Opening += new System.ComponentModel.CancelEventHandler(this.m_wndContextMenuCategory_Opening);

            //
            // Edit Category button
            //
            m_wndMenuItemEditCategory.Image = Properties.Resources.edit_16x16;
            m_wndMenuItemEditCategory.Name = "m_wndMenuItemEditCategory";
            m_wndMenuItemEditCategory.Size = new System.Drawing.Size(224, 22);
            m_wndMenuItemEditCategory.Text = "Rename";
            m_wndMenuItemEditCategory.Click += new System.EventHandler(m_wndMenuItemEditCategory_Click);

            //
            // Delete Category button
            //
            m_wndMenuItemDeleteCategory.Image = Properties.Resources.remove_16x16;
            m_wndMenuItemDeleteCategory.Name = "m_wndMenuItemDeleteCategory";
            m_wndMenuItemDeleteCategory.Size = new System.Drawing.Size(224, 22);
            m_wndMenuItemDeleteCategory.Text = "Delete";
            m_wndMenuItemDeleteCategory.Click += new System.EventHandler(m_wndMenuItemDeleteCategory_Click);

            //
            // Offensive Category button
            //
            m_wndMenuItemOffensiveLanguage.CheckOnClick = true;
            m_wndMenuItemOffensiveLanguage.Name = "m_wndMenuItemOffensiveLanguage";
            m_wndMenuItemOffensiveLanguage.Padding = new Padding(0, 3, 0, 3);
            m_wndMenuItemOffensiveLanguage.Size = new System.Drawing.Size(224, 26);
            m_wndMenuItemOffensiveLanguage.Text = "Contains offensive language";

            m_wndMenuItemOffensiveLanguage.Click += new System.EventHandler(this.OnMenuClickedOffensiveLanguage);

            //
            // Button OK
            //
            this.m_wndButtonOK = new System.Windows.Forms.Button();
            this.m_wndButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_wndButtonOK.Location = new System.Drawing.Point(473, 310);
            this.m_wndButtonOK.Name = "m_wndButtonOK";
            this.m_wndButtonOK.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonOK.TabIndex = 6;
            this.m_wndButtonOK.Text = "OK";
            this.m_wndButtonOK.UseVisualStyleBackColor = true;
            this.m_wndButtonOK.Click += new System.EventHandler(this.OnOK);

            //
            // Button Cancel
            //
            this.m_wndButtonCancel = new System.Windows.Forms.Button();
            this.m_wndButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_wndButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_wndButtonCancel.Location = new System.Drawing.Point(556, 310);
            this.m_wndButtonCancel.Name = "m_wndButtonCancel";
            this.m_wndButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonCancel.TabIndex = 7;
            this.m_wndButtonCancel.Text = "Cancel";
            
            this.m_wndButtonCancel.UseVisualStyleBackColor = true;

            this.m_wndPanel = new System.Windows.Forms.Panel();
            this.m_wndGroupPhrases = new System.Windows.Forms.GroupBox();
            this.m_wndButtonEditPhrase = new System.Windows.Forms.Button();
            this.m_wndButtonAddPhrase = new System.Windows.Forms.Button();
            this.m_wndButtonRemovePhrase = new System.Windows.Forms.Button();
            this.m_wndGridViewPhrases = new System.Windows.Forms.DataGridView();
            this.m_wndGroupCategories = new System.Windows.Forms.GroupBox();
            this.m_wndListViewCategories = new ListViewEx();
            
            this.m_wndButtonAddCategory = new System.Windows.Forms.Button();
            this.m_wndButtonRemoveCategory = new System.Windows.Forms.Button();
            this.m_wndTitleBar = new System.Windows.Forms.Label();

            //
            // Button Help
            //
            this.m_wndButtonHelp = new C2WinUI.Controls.C2ButtonHelp();
            this.m_wndButtonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_wndButtonHelp.Border = true;
            this.m_wndButtonHelp.DisplayFocuseCues = true;
            this.m_wndButtonHelp.FlatAppearance.BorderSize = 0;
            this.m_wndButtonHelp.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.m_wndButtonHelp.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.m_wndButtonHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndButtonHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_wndButtonHelp.ImageOnHover = (System.Drawing.Image)resources.GetObject("m_wndButtonHelp.ImageOnHover");
            this.m_wndButtonHelp.ImageOnNormal = (System.Drawing.Image)resources.GetObject("m_wndButtonHelp.ImageOnNormal");
            this.m_wndButtonHelp.ImageOnPressed = (System.Drawing.Image)resources.GetObject("m_wndButtonHelp.ImageOnPressed");
            this.m_wndButtonHelp.Location = new System.Drawing.Point(9, 310);
            this.m_wndButtonHelp.Name = "m_wndButtonHelp";
            this.m_wndButtonHelp.NavigationUrl = null;
            this.m_wndButtonHelp.Size = new System.Drawing.Size(50, 23);
            this.m_wndButtonHelp.State = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
            this.m_wndButtonHelp.Style = C2WinControls.Controls.EnumButtonStyle.Normal;
            this.m_wndButtonHelp.SystemPainting = false;
            this.m_wndButtonHelp.TabIndex = 21;
            this.m_wndButtonHelp.Text = "Help";
            this.m_wndButtonHelp.UseVisualStyleBackColor = true;

            this.m_wndContextMenuCategory.SuspendLayout();
            this.m_wndPanel.SuspendLayout();
            this.m_wndGroupPhrases.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndGridViewPhrases)).BeginInit();
            this.m_wndGroupCategories.SuspendLayout();
            this.SuspendLayout();

            this.m_wndPanel.Anchor = AnchorStyles.Top |AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_wndPanel.Controls.Add(this.m_wndGroupPhrases);
            this.m_wndPanel.Controls.Add(this.m_wndGroupCategories);
            this.m_wndPanel.Location = new System.Drawing.Point(13, 105);
            this.m_wndPanel.Name = "m_wndPanel";
            this.m_wndPanel.Size = new System.Drawing.Size(618, 189);
            this.m_wndPanel.TabIndex = 17;

            this.m_wndGroupPhrases.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_wndGroupPhrases.Controls.Add(this.m_wndButtonEditPhrase);
            this.m_wndGroupPhrases.Controls.Add(this.m_wndButtonAddPhrase);
            this.m_wndGroupPhrases.Controls.Add(this.m_wndButtonRemovePhrase);
            this.m_wndGroupPhrases.Controls.Add(this.m_wndGridViewPhrases);
            this.m_wndGroupPhrases.Location = new System.Drawing.Point(279, 4);
            this.m_wndGroupPhrases.Name = "m_wndGroupPhrases";
            this.m_wndGroupPhrases.Size = new System.Drawing.Size(337, 181);
            this.m_wndGroupPhrases.TabIndex = 25;
            this.m_wndGroupPhrases.TabStop = false;
            this.m_wndGroupPhrases.Text = "Phrases";

            this.m_wndButtonEditPhrase.BackColor = System.Drawing.Color.Transparent;
            this.m_wndButtonEditPhrase.Location = new System.Drawing.Point(148, 23);
            this.m_wndButtonEditPhrase.Margin = new System.Windows.Forms.Padding(0);
            this.m_wndButtonEditPhrase.Name = "m_wndButtonEditPhrase";
            this.m_wndButtonEditPhrase.Size = new System.Drawing.Size(60, 24);
            this.m_wndButtonEditPhrase.TabIndex = 16;
            this.m_wndButtonEditPhrase.Text = "Edit...";
            
            this.m_wndButtonEditPhrase.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.m_wndButtonEditPhrase.UseVisualStyleBackColor = false;
            this.m_wndButtonEditPhrase.Click += new System.EventHandler(this.m_wndButtonEditPhrase_OnClicked);
            
            this.m_wndButtonAddPhrase.BackColor = System.Drawing.Color.Transparent;
            this.m_wndButtonAddPhrase.Enabled = false;
            this.m_wndButtonAddPhrase.Image = Properties.Resources.plus;
            this.m_wndButtonAddPhrase.Location = new System.Drawing.Point(10, 23);
            this.m_wndButtonAddPhrase.Name = "m_wndButtonAddPhrase";
            this.m_wndButtonAddPhrase.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.m_wndButtonAddPhrase.Size = new System.Drawing.Size(60, 24);
            this.m_wndButtonAddPhrase.TabIndex = 14;
            this.m_wndButtonAddPhrase.Text = "Add...";
            this.m_wndButtonAddPhrase.TextAlign = ContentAlignment.MiddleRight;
            this.m_wndButtonAddPhrase.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.m_wndButtonAddPhrase.UseVisualStyleBackColor = false;
            this.m_wndButtonAddPhrase.Click += new System.EventHandler(this.OnMenuClickedInsertPhrase);

            this.m_wndButtonRemovePhrase.BackColor = System.Drawing.Color.Transparent;
            this.m_wndButtonRemovePhrase.Enabled = false;
            this.m_wndButtonRemovePhrase.Image = Properties.Resources.remove;
            this.m_wndButtonRemovePhrase.Location = new System.Drawing.Point(73, 23);
            this.m_wndButtonRemovePhrase.Name = "m_wndButtonRemovePhrase";
            this.m_wndButtonRemovePhrase.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.m_wndButtonRemovePhrase.Size = new System.Drawing.Size(72, 24);
            this.m_wndButtonRemovePhrase.TabIndex = 15;
            this.m_wndButtonRemovePhrase.Text = "Remove";
            this.m_wndButtonRemovePhrase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_wndButtonRemovePhrase.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_wndButtonRemovePhrase.UseVisualStyleBackColor = false;
            this.m_wndButtonRemovePhrase.Click += new System.EventHandler(this.OnMenuClickedRemovePhrase);


            this.m_wndGridViewPhrases.AllowUserToAddRows = false;
            this.m_wndGridViewPhrases.AllowUserToResizeColumns = false;
            this.m_wndGridViewPhrases.AllowUserToResizeRows = false;
            this.m_wndGridViewPhrases.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_wndGridViewPhrases.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_wndGridViewPhrases.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_wndGridViewPhrases.BorderStyle = BorderStyle.Fixed3D;
            this.m_wndGridViewPhrases.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.m_wndGridViewPhrases.EnableHeadersVisualStyles = false;
            this.m_wndGridViewPhrases.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_wndGridViewPhrases.Location = new System.Drawing.Point(10, 53);
            this.m_wndGridViewPhrases.Name = "m_wndGridViewPhrases";
            this.m_wndGridViewPhrases.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_wndGridViewPhrases.RowHeadersVisible = false;
            this.m_wndGridViewPhrases.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_wndGridViewPhrases.Size = new System.Drawing.Size(321, 120);
            this.m_wndGridViewPhrases.TabIndex = 22;
            this.m_wndGridViewPhrases.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.m_wndGridViewPhrases_CellBeginEdit);
            this.m_wndGridViewPhrases.CellDoubleClick += new DataGridViewCellEventHandler(this.m_wndRadGridViewPhrases_CellDoubleClick);
            this.m_wndGridViewPhrases.CellEndEdit += new DataGridViewCellEventHandler(this.m_wndRadGridViewPhrases_CellEndEdit);
            this.m_wndGridViewPhrases.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.m_wndRadGridViewPhrases_ToolTipTextNeeded);
            this.m_wndGridViewPhrases.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.m_wndRadGridViewPhrases_CellValidating);
            this.m_wndGridViewPhrases.RowContextMenuStripNeeded += new System.Windows.Forms.DataGridViewRowContextMenuStripNeededEventHandler(this.m_wndGridViewPhrases_OnContextMenuStripNeeded);
            this.m_wndGridViewPhrases.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.m_wndRadGridViewPhrases_UserDeletingRow);
            this.m_wndGridViewPhrases.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_wndRadGridViewPhrases_KeyUp);
            //
            // m_wndGroupCategories
            //
            this.m_wndGroupCategories.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_wndGroupCategories.Controls.Add(this.m_wndListViewCategories);
            this.m_wndGroupCategories.Controls.Add(this.m_wndButtonAddCategory);
            this.m_wndGroupCategories.Controls.Add(this.m_wndButtonRemoveCategory);
            this.m_wndGroupCategories.Location = new System.Drawing.Point(0, 4);
            this.m_wndGroupCategories.Name = "m_wndGroupCategories";
            this.m_wndGroupCategories.Size = new System.Drawing.Size(270, 181);
            this.m_wndGroupCategories.TabIndex = 24;
            this.m_wndGroupCategories.TabStop = false;
            this.m_wndGroupCategories.Text = "Categories";

            this.m_wndListViewCategories.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_wndListViewCategories.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1 });
            this.m_wndListViewCategories.ContextMenuStrip = this.m_wndContextMenuCategory;
            this.m_wndListViewCategories.FullRowSelect = true;
            this.m_wndListViewCategories.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_wndListViewCategories.HideSelection = false;
            this.m_wndListViewCategories.Location = new System.Drawing.Point(10, 53);
            this.m_wndListViewCategories.MultiSelect = false;
            this.m_wndListViewCategories.Name = "m_wndListViewCategories";
            this.m_wndListViewCategories.Size = new System.Drawing.Size(254, 120);
            this.m_wndListViewCategories.TabIndex = 13;
            this.m_wndListViewCategories.UseCompatibleStateImageBehavior = false;
            this.m_wndListViewCategories.View = System.Windows.Forms.View.Details;
            this.m_wndListViewCategories.SelectedIndexChanging += new ListViewEx.SelectedIndexChangingEventHandler(this.OnCategoryIndexChanging);
            this.m_wndListViewCategories.SelectedIndexChanged += new System.EventHandler(this.OnCategoryIndexChanged);

            this.m_wndButtonAddCategory.BackColor = System.Drawing.Color.Transparent;
            this.m_wndButtonAddCategory.Image = Properties.Resources.plus;
            this.m_wndButtonAddCategory.Location = new System.Drawing.Point(10, 23);
            this.m_wndButtonAddCategory.Name = "m_wndButtonAddCategory";
            this.m_wndButtonAddCategory.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.m_wndButtonAddCategory.Size = new System.Drawing.Size(60, 24);
            this.m_wndButtonAddCategory.TabIndex = 10;
            this.m_wndButtonAddCategory.Text = "Add...";
            this.m_wndButtonAddCategory.TextAlign = ContentAlignment.MiddleRight;
            this.m_wndButtonAddCategory.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.m_wndButtonAddCategory.UseVisualStyleBackColor = false;
            this.m_wndButtonAddCategory.Click += new EventHandler(this.OnButtonClickedAddCategory);

            this.m_wndButtonRemoveCategory.BackColor = System.Drawing.Color.Transparent;
            this.m_wndButtonRemoveCategory.Enabled = false;
            this.m_wndButtonRemoveCategory.Image = Properties.Resources.remove;
            this.m_wndButtonRemoveCategory.Location = new System.Drawing.Point(76, 23);
            this.m_wndButtonRemoveCategory.Name = "m_wndButtonRemoveCategory";
            this.m_wndButtonRemoveCategory.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.m_wndButtonRemoveCategory.Size = new System.Drawing.Size(72, 24);
            this.m_wndButtonRemoveCategory.TabIndex = 12;
            this.m_wndButtonRemoveCategory.Text = "Remove";
            this.m_wndButtonRemoveCategory.TextAlign = ContentAlignment.MiddleRight;
            this.m_wndButtonRemoveCategory.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.m_wndButtonRemoveCategory.UseVisualStyleBackColor = true;
            this.m_wndButtonRemoveCategory.Click += new EventHandler(this.OnButtonClickedRemoveCategory);

            this.m_wndTitleBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_wndTitleBar.BackColor = Color.Transparent;
            this.m_wndTitleBar.Location = new Point(13, 27);
            this.m_wndTitleBar.Name = "m_wndTitleBar";
            this.m_wndTitleBar.Size = new System.Drawing.Size(618, 67);
            this.m_wndTitleBar.TabIndex = 23;
            this.m_wndTitleBar.Text = resources.GetString("m_wndTitleBar.Text");
            // 
            // CPhrasesMainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.m_wndButtonCancel;
            this.ClientSize = new System.Drawing.Size(643, 350);

            this.Controls.Add(this.m_wndHeaderBar);
            this.Controls.Add(this.m_wndSeparatorHorizontal);

            this.Controls.Add(this.m_wndButtonHelp);
            this.Controls.Add(this.m_wndPanel);
            this.Controls.Add(this.m_wndTitleBar);
            this.Controls.Add(this.m_wndButtonCancel);
            this.Controls.Add(this.m_wndButtonOK);

            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 380);
            this.Name = "CPhrasesMainWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit categories";

            m_wndContextMenuCategory.ResumeLayout(false);
            m_wndPanel.ResumeLayout(false);
            m_wndGroupPhrases.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_wndGridViewPhrases)).EndInit();
            m_wndGroupCategories.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Controls
        private Button m_wndButtonOK;
        private Button m_wndButtonCancel;
        private Button m_wndButtonAddCategory;
        private Button m_wndButtonRemoveCategory;
        private Button m_wndButtonRemovePhrase;
        private Button m_wndButtonAddPhrase;
        private Panel m_wndPanel;
        private C2WinUI.Controls.C2ButtonHelp m_wndButtonHelp;
        private DataGridView m_wndGridViewPhrases;
        private Label m_wndTitleBar;
        private GroupBox m_wndGroupCategories;
        private GroupBox m_wndGroupPhrases;

        private C2WinControls.Theme2007.CCltrDialogHeaderBar m_wndHeaderBar;
        private C2WinUI.Controls.C2SeparatorHorizontal m_wndSeparatorHorizontal;
        
        private DataGridViewImageColumn Type;
        private DataGridViewTextBoxColumn Phrase;
        private DataGridViewTextBoxColumn Weight;
        private ContextMenuStrip m_wndContextMenuCategory;
        private ToolStripMenuItem m_wndMenuItemEditCategory;
        private ToolStripMenuItem m_wndMenuItemDeleteCategory;
        private Button m_wndButtonEditPhrase;
        private ToolStripMenuItem m_wndMenuItemOffensiveLanguage;
        /// <summary>
        /// The category list is a ListViewEx because its SelectedIndexChanging event is what
        /// OnCategoryIndexChanging handles.
        /// </summary>
        private ListViewEx m_wndListViewCategories;
        #endregion

        /// <summary>
        /// Owns the category context menu, which is created with it and disposed in Dispose.
        /// </summary>
        private IContainer components;

        #endregion

    }
}
