/*
 * Modal dialog that creates a new Phrase or edits an existing one in place. The parameterless
 * constructor fills the type and algorithm combos and starts with an empty Phrase. The overload
 * loads a given phrase into the controls and keeps that same object. Picking a type swaps the text
 * panel for the algorithm panel. Only when the dialog closes with OK does OnFormClosing validate
 * the input and write type, value, data and weight back into Phrase, which the caller reads
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using C2Common.EnumExtensions;
using System.Linq;
using System.Reflection;
using C2WinUI;
using ER.Configuration;
using Settings.Phrases;
using IDS = PhrasesEditor.Properties.Resources;

namespace PhrasesEditor
{
    using System.Windows.Forms;

    public class CDlgPhraseEditor : Form
    {
        public CDlgPhraseEditor()
        {
            InitializeComponent();

            // Item order matters: the first entry (exact) is the fallback the SelectedPhraseType
            // setter uses for an unknown type.
            m_types = new List<CComboBoxItemType>
            {
                new CComboBoxItemType(IDS.IDS_PHRASE_TYPE_EXACT, IDS.exact_phrase_16x16, EnumPhraseType.phraseExact),
                new CComboBoxItemType(IDS.IDS_PHRASE_TYPE_WILDCARD, IDS.masked_txt_62x26, EnumPhraseType.phraseWildcard),
                new CComboBoxItemType(IDS.IDS_PHRASE_TYPE_REGEX, IDS.reg_exp_62x26, EnumPhraseType.phraseRegex),
                new CComboBoxItemType(IDS.IDS_PHRASE_TYPE_ALGORITHM, IDS.algorithm, EnumPhraseType.phraseAlgorithm)
            };
            m_wndType.Items.AddRange(m_types.ToArray());

            // Walks enum values upward from 0 and stops at the first integer with no named field,
            // so values past a numbering gap are never listed.
            for (EnumPhraseAlgorithm algorithmType = 0;; ++algorithmType)
            {
                FieldInfo fi = algorithmType.GetType().GetField(algorithmType.ToString());
                if (null == fi)
                    break;

                // Items are description strings; the SelectedPhraseData getter maps the chosen
                // text back to an enum value with FromDescription.
                m_wndComboBoxAlgorithm.Items.Add(algorithmType.ToDescription());
            }

            m_wndComboBoxAlgorithm.SelectedIndex = 0;
            // Setting the type changes SelectedItem, which raises SelectedIndexChanged and so
            // shows the right panel from the start.
            SelectedPhraseType = EnumPhraseType.phraseExact;

            m_wndButtonHelp.NavigationUrl = CHelpConfigLoader.Load().PhrasesEditorAddPhraseHelp;
            // Gives OnFormClosing an object to write into when a new phrase is being added.
            Phrase = new Phrase();
        }

        public CDlgPhraseEditor(Phrase phrase) : this()
        {
            Text = IDS.IDS_CAPTION_EDIT_PHRASE;

            // The type must be set before SelectedPhraseData, because the data setter only reads
            // the phrase's data when the selected type is already algorithm.
            SelectedPhraseType = phrase.Type;
            m_wndValue.Text = phrase.Value;
            SelectedPhraseData = phrase.Data;
            m_wndNumericScore.Value = phrase.Weight;
            // Replaces the fresh Phrase from the chained constructor, so an OK close edits the
            // caller's object directly, while Cancel leaves it untouched.
            Phrase = phrase;

            m_wndButtonHelp.NavigationUrl = CHelpConfigLoader.Load().PhrasesEditorEditPhraseHelp;
        }

        public Phrase Phrase { get; private set; }

        private EnumPhraseType SelectedPhraseType
        {
            get
            {
                var result = m_wndType.SelectedItem as CComboBoxItemType;
                // With nothing selected, the type falls back to exact.
                return result?.Type ?? EnumPhraseType.phraseExact;
            }
            set
            {
                var result = m_types.FirstOrDefault(item => item.Type == value);
                if (null == result)
                    m_wndType.SelectedItem = m_types.First();
                else
                    m_wndType.SelectedItem = result;
            }
        }

        private IPhraseData SelectedPhraseData
        {
            get
            {
                if (EnumPhraseType.phraseAlgorithm == SelectedPhraseType)
                {
                    // An empty combo text leaves the algorithm at enum value 0.
                    EnumPhraseAlgorithm algorithmType = 0;

                    string text = m_wndComboBoxAlgorithm.Text;
                    if (!String.IsNullOrEmpty(text))
                        algorithmType = algorithmType.FromDescription(text, false);

                    return new CPhraseDataAlgorithm(algorithmType);
                }

                // Non-algorithm types carry no extra data, so Phrase.Data becomes null for them.
                return null;
            }
            set
            {
                if (EnumPhraseType.phraseAlgorithm == SelectedPhraseType)
                {
                    if (null == value)
                    {
                        m_wndComboBoxAlgorithm.SelectedIndex = 0;
                    }
                    else
                    {
                        // Selection matches by comparing this string to the description items, so
                        // it changes only if ToString yields one of those descriptions.
                        string algorithmName = value.ToString();
                        m_wndComboBoxAlgorithm.SelectedItem = algorithmName;
                    }
                }
                else
                {
                    m_wndComboBoxAlgorithm.SelectedIndex = 0;
                }
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Runs on every close, but validation and write-back happen only for OK. Setting
            // e.Cancel keeps the dialog open so the user can correct the phrase.
            if (DialogResult.OK == DialogResult)
            {
                string result = null;

                if (EnumPhraseType.phraseAlgorithm != SelectedPhraseType)
                {
                    // Surrounding blanks are dropped, so an input of only spaces counts as empty.
                    result = m_wndValue.Text.Trim();

                    if (String.IsNullOrEmpty(result))
                    {
                        e.Cancel = true;
                        MessageBox.Show(IDS.IDS_ERR_PHRASE_IS_EMPTY, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        m_wndValue.Select();
                        return;
                    }
                }

                Phrase.Type = SelectedPhraseType;
                
                // Exact and wildcard values are stored in lower case, e.g. "  Foo*Bar " becomes
                // "foo*bar", while regex text is kept as typed. For algorithm phrases result is
                // still null here, so Value becomes null.
                if(EnumPhraseType.phraseExact == SelectedPhraseType || EnumPhraseType.phraseWildcard == SelectedPhraseType)
                    Phrase.Value = result.ToLower();
                else
                    Phrase.Value = result;

                Phrase.Data = SelectedPhraseData;
                // Decimal.ToInt32 truncates toward zero, e.g. 2.7 becomes 2, which matters because
                // the score box accepts non-integer input.
                Phrase.Weight = Decimal.ToInt32(m_wndNumericScore.Value);
            }
            base.OnFormClosing(e);
        }

        private void OnPhareseTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                EnumPhraseType typeEx = SelectedPhraseType;

                if (EnumPhraseType.phraseAlgorithm == typeEx)
                {
                    // Moves the algorithm panel onto the phrase panel's spot, so the two share one
                    // row and only one is visible.
                    m_wndPanelAlgorithm.Left = m_wndPanelPhrase.Left;
                    m_wndPanelAlgorithm.Top = m_wndPanelPhrase.Top;
                }

                m_wndPanelAlgorithm.Visible = (EnumPhraseType.phraseAlgorithm == typeEx);
                m_wndPanelPhrase.Visible = !(EnumPhraseType.phraseAlgorithm == typeEx);
            }
            catch (Exception ex)
            {
                // Errors are reported to the user and not rethrown from the event handler.
                MessageBox.Show(this, "Unable to execute this command.\r\n\r\n" + ex.Message, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);                
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && null != components)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDlgPhraseEditor));
            this.m_wndValue = new System.Windows.Forms.TextBox();
            this.m_wndType = new C2WinUI.CImageComboBox();
            this.m_wndPanel = new System.Windows.Forms.Panel();
            this.m_wndPanelPhrase = new System.Windows.Forms.Panel();
            this.m_wndLabelValue = new System.Windows.Forms.Label();
            this.m_wndNumericScore = new C2WinUI.Controls.C2NumericTextBox();
            this.m_wndLabelWeight = new System.Windows.Forms.Label();
            this.m_wndLabelType = new System.Windows.Forms.Label();
            this.m_wndLabelHeader = new System.Windows.Forms.Label();
            this.m_wndHeaderBar = new C2WinControls.Theme2007.CCltrDialogHeaderBar();
            this.m_wndSeparatorHorizontal = new C2WinUI.Controls.C2SeparatorHorizontal();
            this.m_wndButtonHelp = new C2WinUI.Controls.C2ButtonHelp();
            this.m_wndPanelAlgorithm = new System.Windows.Forms.Panel();
            this.m_wndComboBoxAlgorithm = new System.Windows.Forms.ComboBox();
            this.m_wndLabelAlgorithm = new System.Windows.Forms.Label();
            System.Windows.Forms.Button m_wndButtonCancel;
            System.Windows.Forms.Button m_wndButtonOK;
            m_wndButtonCancel = new System.Windows.Forms.Button();
            m_wndButtonOK = new System.Windows.Forms.Button();
            this.m_wndPanel.SuspendLayout();
            this.m_wndPanelPhrase.SuspendLayout();
            this.m_wndPanelAlgorithm.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_wndButtonCancel
            // 
            m_wndButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            m_wndButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_wndButtonCancel.Location = new System.Drawing.Point(342, 175);
            m_wndButtonCancel.Name = "wndButtonCancel";
            m_wndButtonCancel.Size = new System.Drawing.Size(75, 23);
            m_wndButtonCancel.TabIndex = 6;
            m_wndButtonCancel.Text = "Cancel";
            m_wndButtonCancel.UseVisualStyleBackColor = true;
            // 
            // m_wndButtonOK
            // 
            m_wndButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            m_wndButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            m_wndButtonOK.Location = new System.Drawing.Point(261, 175);
            m_wndButtonOK.Name = "wndButtonOK";
            m_wndButtonOK.Size = new System.Drawing.Size(75, 23);
            m_wndButtonOK.TabIndex = 5;
            m_wndButtonOK.Text = "OK";
            m_wndButtonOK.UseVisualStyleBackColor = true;
            // 
            // m_wndValue
            // 
            this.m_wndValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndValue.Location = new System.Drawing.Point(59, 0);
            this.m_wndValue.Name = "m_wndValue";
            this.m_wndValue.Size = new System.Drawing.Size(348, 20);
            this.m_wndValue.TabIndex = 3;
            // 
            // m_wndType
            // 
            this.m_wndType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_wndType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_wndType.Location = new System.Drawing.Point(69, 82);
            this.m_wndType.Name = "m_wndType";
            this.m_wndType.Size = new System.Drawing.Size(140, 21);
            this.m_wndType.TabIndex = 2;
            this.m_wndType.TabStop = false;
            this.m_wndType.SelectedIndexChanged += new System.EventHandler(this.OnPhareseTypeSelectedIndexChanged);
            // 
            // m_wndPanel
            // 
            this.m_wndPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndPanel.Controls.Add(this.m_wndPanelPhrase);
            this.m_wndPanel.Controls.Add(this.m_wndPanelAlgorithm);
            this.m_wndPanel.Controls.Add(this.m_wndNumericScore);
            this.m_wndPanel.Controls.Add(this.m_wndLabelWeight);
            this.m_wndPanel.Controls.Add(this.m_wndLabelType);
            this.m_wndPanel.Controls.Add(this.m_wndType);
            this.m_wndPanel.Location = new System.Drawing.Point(2, 0);
            this.m_wndPanel.Name = "m_wndPanel";
            this.m_wndPanel.Size = new System.Drawing.Size(420, 167);
            this.m_wndPanel.TabIndex = 1;
            // 
            // m_wndPanelPhrase
            // 
            this.m_wndPanelPhrase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndPanelPhrase.Controls.Add(this.m_wndValue);
            this.m_wndPanelPhrase.Controls.Add(this.m_wndLabelValue);
            this.m_wndPanelPhrase.Location = new System.Drawing.Point(10, 112);
            this.m_wndPanelPhrase.Name = "m_wndPanelPhrase";
            this.m_wndPanelPhrase.Size = new System.Drawing.Size(410, 23);
            this.m_wndPanelPhrase.TabIndex = 3;
            // 
            // m_wndLabelValue
            // 
            this.m_wndLabelValue.AutoSize = true;
            this.m_wndLabelValue.Location = new System.Drawing.Point(0, 3);
            this.m_wndLabelValue.Name = "m_wndLabelValue";
            this.m_wndLabelValue.Size = new System.Drawing.Size(43, 13);
            this.m_wndLabelValue.TabIndex = 3;
            this.m_wndLabelValue.Text = "&Phrase:";
            // 
            // m_wndNumericScore
            // 
            this.m_wndNumericScore.AcceptIntegerOnly = false;
            this.m_wndNumericScore.Location = new System.Drawing.Point(69, 141);
            this.m_wndNumericScore.Name = "m_wndNumericScore";
            this.m_wndNumericScore.Size = new System.Drawing.Size(45, 20);
            this.m_wndNumericScore.TabIndex = 5;
            this.m_wndNumericScore.Text = "0";
            this.m_wndNumericScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_wndNumericScore.Value = 0M;
            // 
            // m_wndLabelWeight
            // 
            this.m_wndLabelWeight.AutoSize = true;
            this.m_wndLabelWeight.Location = new System.Drawing.Point(11, 144);
            this.m_wndLabelWeight.Name = "m_wndLabelWeight";
            this.m_wndLabelWeight.Size = new System.Drawing.Size(38, 13);
            this.m_wndLabelWeight.TabIndex = 4;
            this.m_wndLabelWeight.Text = "&Score:";
            // 
            // m_wndLabelType
            // 
            this.m_wndLabelType.AutoSize = true;
            this.m_wndLabelType.Location = new System.Drawing.Point(10, 84);
            this.m_wndLabelType.Name = "m_wndLabelType";
            this.m_wndLabelType.Size = new System.Drawing.Size(34, 13);
            this.m_wndLabelType.TabIndex = 1;
            this.m_wndLabelType.Text = "&Type:";
            // 
            // m_wndLabelHeader
            // 
            this.m_wndLabelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndLabelHeader.Location = new System.Drawing.Point(12, 29);
            this.m_wndLabelHeader.Name = "m_wndLabelHeader";
            this.m_wndLabelHeader.Size = new System.Drawing.Size(406, 42);
            this.m_wndLabelHeader.TabIndex = 2;
            this.m_wndLabelHeader.Text = "Enter a phrase value, choose an appropriate type (exact phrase, wildcard, regular " +
    "expression or algorithm) and set a score. Exact phrases and wildcards are case in" +
    "sensitive.";
            // 
            // m_wndHeaderBar
            // 
            this.m_wndHeaderBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndHeaderBar.BackColor = System.Drawing.Color.Transparent;
            this.m_wndHeaderBar.BackgroundImage = global::PhrasesEditor.Properties.Resources.dialog_bg;
            this.m_wndHeaderBar.Location = new System.Drawing.Point(0, -1);
            this.m_wndHeaderBar.Name = "m_wndHeaderBar";
            this.m_wndHeaderBar.Size = new System.Drawing.Size(430, 18);
            this.m_wndHeaderBar.TabIndex = 0;
            this.m_wndHeaderBar.TabStop = false;
            // 
            // m_wndSeparatorHorizontal
            // 
            this.m_wndSeparatorHorizontal.BrushColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(209)))), ((int)(((byte)(211)))));
            this.m_wndSeparatorHorizontal.Location = new System.Drawing.Point(13, 71);
            this.m_wndSeparatorHorizontal.Name = "m_wndSeparatorHorizontal";
            this.m_wndSeparatorHorizontal.PenDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.m_wndSeparatorHorizontal.Size = new System.Drawing.Size(404, 2);
            this.m_wndSeparatorHorizontal.TabIndex = 3;
            // 
            // m_wndButtonHelp
            // 
            this.m_wndButtonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_wndButtonHelp.Border = true;
            this.m_wndButtonHelp.DisplayFocuseCues = true;
            this.m_wndButtonHelp.FlatAppearance.BorderSize = 0;
            this.m_wndButtonHelp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_wndButtonHelp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_wndButtonHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndButtonHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_wndButtonHelp.ImageOnHover = ((System.Drawing.Image)(resources.GetObject("m_wndButtonHelp.ImageOnHover")));
            this.m_wndButtonHelp.ImageOnNormal = ((System.Drawing.Image)(resources.GetObject("m_wndButtonHelp.ImageOnNormal")));
            this.m_wndButtonHelp.ImageOnPressed = ((System.Drawing.Image)(resources.GetObject("m_wndButtonHelp.ImageOnPressed")));
            this.m_wndButtonHelp.Location = new System.Drawing.Point(13, 175);
            this.m_wndButtonHelp.Name = "m_wndButtonHelp";
            this.m_wndButtonHelp.NavigationUrl = null;
            this.m_wndButtonHelp.Size = new System.Drawing.Size(50, 23);
            this.m_wndButtonHelp.State = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
            this.m_wndButtonHelp.Style = C2WinControls.Controls.EnumButtonStyle.Normal;
            this.m_wndButtonHelp.SystemPainting = false;
            this.m_wndButtonHelp.TabIndex = 4;
            this.m_wndButtonHelp.Text = "Help";
            this.m_wndButtonHelp.UseVisualStyleBackColor = true;
            // 
            // m_wndPanelAlgorithm
            // 
            this.m_wndPanelAlgorithm.Controls.Add(this.m_wndComboBoxAlgorithm);
            this.m_wndPanelAlgorithm.Controls.Add(this.m_wndLabelAlgorithm);
            this.m_wndPanelAlgorithm.Location = new System.Drawing.Point(129, 141);
            this.m_wndPanelAlgorithm.Name = "m_wndPanelAlgorithm";
            this.m_wndPanelAlgorithm.Size = new System.Drawing.Size(410, 21);
            this.m_wndPanelAlgorithm.TabIndex = 4;
            // 
            // m_wndComboBoxAlgorithm
            // 
            this.m_wndComboBoxAlgorithm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_wndComboBoxAlgorithm.Location = new System.Drawing.Point(59, 0);
            this.m_wndComboBoxAlgorithm.Name = "m_wndComboBoxAlgorithm";
            this.m_wndComboBoxAlgorithm.Size = new System.Drawing.Size(140, 21);
            this.m_wndComboBoxAlgorithm.TabIndex = 5;
            // 
            // m_wndLabelAlgorithm
            // 
            this.m_wndLabelAlgorithm.AutoSize = true;
            this.m_wndLabelAlgorithm.Location = new System.Drawing.Point(0, 3);
            this.m_wndLabelAlgorithm.Name = "m_wndLabelAlgorithm";
            this.m_wndLabelAlgorithm.Size = new System.Drawing.Size(53, 13);
            this.m_wndLabelAlgorithm.TabIndex = 4;
            this.m_wndLabelAlgorithm.Text = "&Algorithm:";
            // 
            // CDlgPhraseEditor
            // 
            this.AcceptButton = m_wndButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = m_wndButtonCancel;
            this.ClientSize = new System.Drawing.Size(429, 213);
            this.Controls.Add(this.m_wndHeaderBar);
            this.Controls.Add(this.m_wndLabelHeader);
            this.Controls.Add(this.m_wndSeparatorHorizontal);
            this.Controls.Add(this.m_wndButtonHelp);
            this.Controls.Add(this.m_wndPanel);
            this.Controls.Add(m_wndButtonOK);
            this.Controls.Add(m_wndButtonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDlgPhraseEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New phrase";
            this.m_wndPanel.ResumeLayout(false);
            this.m_wndPanel.PerformLayout();
            this.m_wndPanelPhrase.ResumeLayout(false);
            this.m_wndPanelPhrase.PerformLayout();
            this.m_wndPanelAlgorithm.ResumeLayout(false);
            this.m_wndPanelAlgorithm.PerformLayout();
            this.ResumeLayout(false);

        }
        
        /// <summary>
        /// The four type items shown in m_wndType; the SelectedPhraseType setter looks items up
        /// here by their Type.
        /// </summary>
        private List<CComboBoxItemType> m_types;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox m_wndValue;
        private C2WinUI.CImageComboBox m_wndType;
        private System.Windows.Forms.Panel m_wndPanel;
        private System.Windows.Forms.Label m_wndLabelWeight;
        private System.Windows.Forms.Label m_wndLabelType;
        private System.Windows.Forms.Label m_wndLabelValue;
        private C2WinUI.Controls.C2ButtonHelp m_wndButtonHelp;
        private System.Windows.Forms.Label m_wndLabelHeader;
        private C2WinControls.Theme2007.CCltrDialogHeaderBar m_wndHeaderBar;
        private C2WinUI.Controls.C2SeparatorHorizontal m_wndSeparatorHorizontal;
        private C2WinUI.Controls.C2NumericTextBox m_wndNumericScore;
        private System.Windows.Forms.Panel m_wndPanelAlgorithm;
        private System.Windows.Forms.ComboBox m_wndComboBoxAlgorithm;
        private System.Windows.Forms.Label m_wndLabelAlgorithm;
        private System.Windows.Forms.Panel m_wndPanelPhrase;
    }
}
