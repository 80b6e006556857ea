/*
 * A modal dialog that gathers one tenant's display name, LDAP property name, comparison type and
 * property value. The parameterless constructor fills the property combo from the enum. The
 * editing constructor then loads an existing tenant into the controls and sets m_result from
 * CObjectCloner applied to that tenant. The OK handler writes the control values into m_result,
 * which the caller reads through Result after ShowDialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C2Common;
using C2Common.AD;
using C2WinUI.Controls;
using ER.Configuration;
using Settings.Advanced;
using Settings.Advanced;

namespace TenantsConfigurator
{
    public class CDlgEditTenant : Form
    {
        #region Data Members
        private Tenant m_result = new Tenant();
        #endregion

        #region Construction / Destructin

        public CDlgEditTenant()
        {
            InitializeComponent();

            m_wndComboComparisonType.SelectedIndex = 0;

            // The combo is Sorted, so item positions follow name order rather than enum order,
            // which is why the editing constructor finds names with IndexOf.
            foreach (EnumLdapPropertyNames property in Enum.GetValues(typeof(EnumLdapPropertyNames)))
            {
                m_wndPropertiesCombo.Items.Add(property.ToString());
            }
        }

        public CDlgEditTenant(Tenant tenant) : this()
        {
            this.Text = "Edit tenant";

            if (null != tenant)
            {
                m_wndName.Text = tenant.Name;
                m_wndValue.Text = tenant.PropertyValue;
                int nPropertyIndex = m_wndPropertiesCombo.Items.IndexOf(tenant.LdapPropertyName);

                // A stored name that is not an enum member is appended so it can still be shown,
                // and Add returns the index where the sorted combo placed it.
                if (nPropertyIndex < 0)
                {
                    nPropertyIndex = m_wndPropertiesCombo.Items.Add(tenant.LdapPropertyName);
                }

                m_wndPropertiesCombo.SelectedIndex = nPropertyIndex;

                // The cases follow the designer's item order, with Equals at 0 and Contains at 1,
                // and any other value keeps the default index 0.
                switch (tenant.ComparisonType)
                {
                    case EnumComparsionType.Equals:
                        m_wndComboComparisonType.SelectedIndex = 0;
                        break;
                    case EnumComparsionType.Contains:
                        m_wndComboComparisonType.SelectedIndex = 1;
                        break;
                }
            }

            // This runs after the controls are filled, so a null tenant skips loading but still
            // reaches this call.
            m_result = CObjectCloner<Tenant>.ProceedWcf(tenant);
        }

        #endregion

        #region Public Methods & Properties

        public Tenant Result
        {
            get { return m_result; }
        }

        #endregion

        #region Implementation

        private void m_wndButtonOK_Click(object sender, EventArgs e)
        {
            m_result.Name = m_wndName.Text;
            m_result.PropertyValue = m_wndValue.Text;
            // Text is read instead of the selected item, so a name typed into the editable combo
            // is kept.
            m_result.LdapPropertyName = m_wndPropertiesCombo.Text;
            m_result.ComparisonType = m_wndComboComparisonType.SelectedIndex == 0
                                          ? EnumComparsionType.Equals
                                          : EnumComparsionType.Contains;
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_wndButtonOK;
        private System.Windows.Forms.Button m_wndButtonCancel;
        private System.Windows.Forms.TextBox m_wndName;
        private System.Windows.Forms.ComboBox m_wndPropertiesCombo;
        private System.Windows.Forms.TextBox m_wndValue;
        private System.Windows.Forms.ComboBox m_wndComboComparisonType;
        private System.Windows.Forms.Label m_wndDescription;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_wndDescription = new System.Windows.Forms.Label();
            this.m_wndButtonOK = new System.Windows.Forms.Button();
            this.m_wndButtonCancel = new System.Windows.Forms.Button();
            this.m_wndName = new System.Windows.Forms.TextBox();
            this.m_wndPropertiesCombo = new System.Windows.Forms.ComboBox();
            this.m_wndValue = new System.Windows.Forms.TextBox();
            this.m_wndComboComparisonType = new System.Windows.Forms.ComboBox();
            C2WinControls.Theme2007.CCltrDialogHeaderBar cCltrDialogHeaderBar1 = new C2WinControls.Theme2007.CCltrDialogHeaderBar();
            C2WinUI.Controls.C2SeparatorHorizontal c2SeparatorHorizontal1 = new C2WinUI.Controls.C2SeparatorHorizontal();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cCltrDialogHeaderBar1
            // 
            cCltrDialogHeaderBar1.BackColor = System.Drawing.Color.Transparent;
            cCltrDialogHeaderBar1.Location = new System.Drawing.Point(0, -1);
            cCltrDialogHeaderBar1.Name = "cCltrDialogHeaderBar1";
            cCltrDialogHeaderBar1.BackgroundImage = global::TenantsConfigurator.Properties.Resources.dialog_bg;
            cCltrDialogHeaderBar1.Size = new System.Drawing.Size(423, 18);
            cCltrDialogHeaderBar1.TabIndex = 3;
            // 
            // c2SeparatorHorizontal1
            // 
            c2SeparatorHorizontal1.BrushColor = System.Drawing.Color.FromArgb(206, 209, 211);
            c2SeparatorHorizontal1.Location = new System.Drawing.Point(12, 78);
            c2SeparatorHorizontal1.Name = "c2SeparatorHorizontal1";
            c2SeparatorHorizontal1.PenDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            c2SeparatorHorizontal1.Size = new System.Drawing.Size(356, 2);
            c2SeparatorHorizontal1.TabIndex = 4;
            c2SeparatorHorizontal1.Text = "c2SeparatorHorizontal1";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(13, 100);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(108, 13);
            label2.TabIndex = 5;
            label2.Text = "Tenant display name:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(13, 131);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(79, 13);
            label3.TabIndex = 7;
            label3.Text = "LDAP property:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(13, 195);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(108, 13);
            label4.TabIndex = 9;
            label4.Text = "LDAP property value:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(13, 163);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(88, 13);
            label5.TabIndex = 10;
            label5.Text = "Comparison type:";
            // 
            // m_wndDescription
            // 
            this.m_wndDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_wndDescription.Location = new System.Drawing.Point(12, 29);
            this.m_wndDescription.Name = "m_wndDescription";
            this.m_wndDescription.Size = new System.Drawing.Size(356, 45);
            this.m_wndDescription.TabIndex = 2;
            this.m_wndDescription.Text = "Enter any tenant display name that will be used by CalneLia Exchange Rules. Choose LDAP properties, which will let the program associate users with their corresponding tenants.";
            // 
            // m_wndButtonOK
            // 
            this.m_wndButtonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_wndButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_wndButtonOK.Location = new System.Drawing.Point(207, 234);
            this.m_wndButtonOK.Name = "m_wndButtonOK";
            this.m_wndButtonOK.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonOK.TabIndex = 4;
            this.m_wndButtonOK.Text = "OK";
            this.m_wndButtonOK.UseVisualStyleBackColor = true;
            this.m_wndButtonOK.Click += new System.EventHandler(this.m_wndButtonOK_Click);
            // 
            // m_wndButtonCancel
            // 
            this.m_wndButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_wndButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_wndButtonCancel.Location = new System.Drawing.Point(288, 234);
            this.m_wndButtonCancel.Name = "m_wndButtonCancel";
            this.m_wndButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonCancel.TabIndex = 5;
            this.m_wndButtonCancel.Text = "Cancel";
            this.m_wndButtonCancel.UseVisualStyleBackColor = true;
            // 
            // m_wndName
            // 
            this.m_wndName.Location = new System.Drawing.Point(127, 97);
            this.m_wndName.Name = "m_wndName";
            this.m_wndName.Size = new System.Drawing.Size(236, 20);
            this.m_wndName.TabIndex = 0;
            // 
            // m_wndPropertiesCombo
            // 
            this.m_wndPropertiesCombo.FormattingEnabled = true;
            this.m_wndPropertiesCombo.Location = new System.Drawing.Point(127, 128);
            this.m_wndPropertiesCombo.Name = "m_wndPropertiesCombo";
            this.m_wndPropertiesCombo.Size = new System.Drawing.Size(236, 21);
            this.m_wndPropertiesCombo.Sorted = true;
            this.m_wndPropertiesCombo.TabIndex = 1;
            // 
            // m_wndValue
            // 
            this.m_wndValue.Location = new System.Drawing.Point(127, 192);
            this.m_wndValue.Name = "m_wndValue";
            this.m_wndValue.Size = new System.Drawing.Size(236, 20);
            this.m_wndValue.TabIndex = 3;
            // 
            // m_wndComboComparisonType
            // 
            this.m_wndComboComparisonType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_wndComboComparisonType.FormattingEnabled = true;
            this.m_wndComboComparisonType.Items.AddRange(new object[] {
            "Equals",
            "Contains"});
            this.m_wndComboComparisonType.Location = new System.Drawing.Point(127, 160);
            this.m_wndComboComparisonType.Name = "m_wndComboComparisonType";
            this.m_wndComboComparisonType.Size = new System.Drawing.Size(236, 21);
            this.m_wndComboComparisonType.TabIndex = 2;
            // 
            // CDlgEditTenant
            // 
            this.AcceptButton = this.m_wndButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.m_wndButtonCancel;
            this.ClientSize = new System.Drawing.Size(380, 269);
            this.Controls.Add(this.m_wndComboComparisonType);
            this.Controls.Add(label5);
            this.Controls.Add(this.m_wndValue);
            this.Controls.Add(label4);
            this.Controls.Add(this.m_wndPropertiesCombo);
            this.Controls.Add(label3);
            this.Controls.Add(this.m_wndName);
            this.Controls.Add(label2);
            this.Controls.Add(c2SeparatorHorizontal1);
            this.Controls.Add(cCltrDialogHeaderBar1);
            this.Controls.Add(this.m_wndDescription);
            this.Controls.Add(this.m_wndButtonCancel);
            this.Controls.Add(this.m_wndButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDlgEditTenant";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add tenant";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
