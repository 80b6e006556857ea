/*
 * The main window lists the tenants held in the engine's advanced settings and writes an edited
 * list back. OnLoad starts a worker thread running LoadDataFromServer, which routes every control
 * update to the UI thread through InvokeEx and enables OK in its finally block. Add and Edit open
 * CDlgEditTenant and store each Tenant in its list item's Tag, so the list rows are the working
 * copy. OK rebuilds a TenantsCollection from those Tags. Only if it differs from the downloaded
 * collection does OK start a second worker thread, which fetches the settings again, replaces
 * their tenants, uploads them and closes the form on success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C2Common;
using C2WinUI.Controls;
using ER.Configuration;
using C2WinUI;
using Settings.Advanced;
using TenantsConfigurator.Properties;


namespace TenantsConfigurator
{
    public class CDlgMain : Form
    {
        #region Data Members

        /// <summary>
        /// Holds the collection as it was downloaded, for comparison on OK. It stays null when the
        /// download throws or the settings contain no tenants.
        /// </summary>
        private TenantsCollection m_tenantsDownloaded = null;
        /// <summary>
        /// Set once the download succeeded; until then OK uploads nothing, so a failed download
        /// cannot replace the server's tenants with the empty list.
        /// </summary>
        private bool m_bDownloaded = false;
        private C2WorkerThreadSimple m_threadDownloader = null;

        #endregion

        #region Construction / Destruction

        public CDlgMain()
        {
            InitializeComponent();
        }

        #endregion

        #region Overridden Methods

        protected override void OnLoad(EventArgs e)
        {
            m_wndList.Initialize(m_wndButtonAdd, m_wndButtonEdit, m_wndButtonRemove, false);
            m_threadDownloader = new C2WorkerThreadSimple(LoadDataFromServer);
            // OK stays disabled until LoadDataFromServer's finally block enables it, which also
            // happens after a failure, so m_wndOK_Click relies on m_bDownloaded to block saving.
            m_wndOK.Enabled = false;
            m_threadDownloader.Start();
        }

        #endregion

        #region Server Methods

        private void LoadDataFromServer()
        {
            m_wndLabelStatus.InvokeEx(x => x.Visible = true);
            m_wndLabelStatus.InvokeEx(x => x.Text = "Downloading. Please wait...");

            try
            {
                var engine = new CEngineCallerSettingsStorageEx();
                AdvancedSettings settings = engine.Service.DownloadAdvancedSettings();

                // A null settings object is turned into an exception so that the catch below shows
                // one error message for both this case and communication failures.
                if (null == settings)
                {
                    throw new InvalidOperationException("Failed to download tenant information.");
                }

                m_tenantsDownloaded = settings.Tenants;
                // This is set before Tenants is checked for null, so settings with no tenants
                // still count as downloaded and OK can save a new list.
                m_bDownloaded = true;

                if (null != m_tenantsDownloaded)
                {
                    foreach (var tenant in m_tenantsDownloaded)
                    {
                        this.InvokeEx(x => AddItemToList(tenant));
                    }

                    // Selecting and focusing the first row lets Edit act at once without a click.
                    m_wndList.InvokeEx(x =>
                        {
                            if (x.Items.Count > 0)
                            {
                                x.Items[0].Selected = true;
                                x.Items[0].Focused = true;
                            }
                        });
                }
            }
            catch (Exception ex)
            {
                this.InvokeEx(x => MessageBox.Show(this, string.Format("Failed to contact the {0}.{1}{1}{2}",
                    CProductConfig.ServiceNameEngine, Environment.NewLine, ex.Message), CProductConfig.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error));
            }
            finally
            {
                m_wndLabelStatus.InvokeEx(x => x.Visible = false);
                m_wndOK.InvokeEx(x => x.Enabled = true);
            }
        }

        #endregion

        #region GUI Methods

        /// <summary>
        /// Tag holds the Tenant object itself, which Edit and OK read back. The two subitems fill
        /// the LDAP property and value columns in that order.
        /// </summary>
        private ListViewItem AddItemToList(Tenant tenant)
        {
            var item = new ListViewItem(tenant.Name);
            item.Tag = tenant;
            item.SubItems.Add(tenant.LdapPropertyName);
            item.SubItems.Add(tenant.PropertyValue);

            m_wndList.Items.Add(item);

            return item;
        }

        private void m_wndButtonAdd_Click(object sender, EventArgs e)
        {
            using (var dlg = new CDlgEditTenant())
            {
                if (DialogResult.OK != dlg.ShowDialog())
                {
                    return;
                }

                ListViewItem item = AddItemToList(dlg.Result);
                item.Selected = true;
                item.Focused = true;
            }
        }

        private void m_wndButtonEdit_Click(object sender, EventArgs e)
        {
            // With MultiSelect off at most one row is selected, so index 0 is the row to edit.
            if (m_wndList.SelectedItems.Count <= 0)
            {
                return;
            }

            ListViewItem vItem = m_wndList.SelectedItems[0];
            if (null == vItem)
            {
                return;
            }

            var tenant = vItem.Tag as Tenant;

            using (var dlg = new CDlgEditTenant(tenant))
            {
                if (DialogResult.OK != dlg.ShowDialog())
                {
                    return;
                }

                // The dialog's result object replaces the Tag, and subitems 1 and 2 are rewritten
                // in the column order that AddItemToList used.
                tenant = dlg.Result;
                vItem.Text = tenant.Name;
                vItem.SubItems[1].Text = tenant.LdapPropertyName;
                vItem.SubItems[2].Text = tenant.PropertyValue;
                vItem.Tag = tenant;
            }
        }

        private bool m_wndList_DeleteItems(ListView.SelectedListViewItemCollection items)
        {
            return true;
        }

        private void m_wndCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void m_wndOK_Click(object sender, EventArgs e)
        {
            if (!m_bDownloaded)
            {
                MessageBox.Show(this, "The tenants were not downloaded from the server, so they cannot be saved.", CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = DialogResult.None;
                return;
            }

            var tenants = new List<Tenant>();

            foreach (ListViewItem vItem in m_wndList.Items)
            {
                tenants.Add(vItem.Tag as Tenant);
            }

            var tenantsNew = new TenantsCollection(tenants);
            // When the rebuilt list equals the downloaded one, the dialog closes with OK and makes
            // no server call.
            if (false == CDataContractObjectsComparator<TenantsCollection>.CompareObjects(tenantsNew, m_tenantsDownloaded))
            {
                bool bUploadResult = false;

                var thread = new C2WorkerThreadSimple(() => bUploadResult = UploadDataToServer(tenantsNew));
                thread.Start();

                // None keeps the form open even though the button carries an OK DialogResult.
                // UploadDataToServer sets OK and closes the form itself once the upload succeeds,
                // and a failure leaves the form open so the user can try again.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private bool UploadDataToServer(TenantsCollection tenants)
        {
            try
            {
                m_wndLabelStatus.InvokeEx(x => x.Visible = true);
                m_wndLabelStatus.InvokeEx(x => x.Text = "Uploading. Please wait...");

                var engine = new CEngineCallerSettingsStorageEx();
                // The current settings are fetched again and only their Tenants are replaced, so
                // the other advanced settings go back to the server as they were just read.
                AdvancedSettings settings = engine.Service.DownloadAdvancedSettings();

                if (null == settings)
                {
                    throw new InvalidOperationException("Failed to upload tenant information.");
                }

                settings.Tenants = tenants;

                engine.Service.UploadAdvancedSettings(settings);

                // Both steps are sent to the UI thread that owns the form, and DialogResult is set
                // first so the closed form reports OK to its caller.
                this.InvokeEx(x => x.DialogResult = DialogResult.OK);
                this.InvokeEx(x => x.Close());

                return true;
            }
            catch (Exception ex)
            {
                this.InvokeEx(x => MessageBox.Show(this, string.Format("Failed to contact the {0}.{1}{1}{2}",
                    CProductConfig.ServiceNameEngine, Environment.NewLine, ex.Message), CProductConfig.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error));
            }
            finally
            {
                m_wndLabelStatus.InvokeEx(x => x.Visible = false);
            }

            // This is reached only through the catch, so false means the error has already been
            // shown.
            return false;
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_wndLabelStatus;
        private C2WinUI.Controls.C2ListView m_wndList;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colAttribute;
        private System.Windows.Forms.ColumnHeader colValue;
        private System.Windows.Forms.Button m_wndButtonAdd;
        private System.Windows.Forms.Button m_wndButtonRemove;
        private System.Windows.Forms.Button m_wndButtonEdit;
        private System.Windows.Forms.Button m_wndOK;
        private System.Windows.Forms.Button m_wndCancel;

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
            this.m_wndLabelStatus = new System.Windows.Forms.Label();
            this.m_wndList = new C2WinUI.Controls.C2ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colAttribute = new System.Windows.Forms.ColumnHeader();
            this.colValue = new System.Windows.Forms.ColumnHeader();
            this.m_wndButtonAdd = new System.Windows.Forms.Button();
            this.m_wndButtonRemove = new System.Windows.Forms.Button();
            this.m_wndButtonEdit = new System.Windows.Forms.Button();
            this.m_wndOK = new System.Windows.Forms.Button();
            this.m_wndCancel = new System.Windows.Forms.Button();
            C2WinControls.Theme2007.CCltrDialogHeaderBar cCltrDialogHeaderBar1 = new C2WinControls.Theme2007.CCltrDialogHeaderBar();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            C2WinUI.Controls.C2SeparatorHorizontal c2SeparatorHorizontal1 = new C2WinUI.Controls.C2SeparatorHorizontal();
            this.SuspendLayout();
            // 
            // cCltrDialogHeaderBar1
            // 
            cCltrDialogHeaderBar1.BackColor = System.Drawing.Color.Transparent;
            cCltrDialogHeaderBar1.BackgroundImage = global::TenantsConfigurator.Properties.Resources.dialog_bg;
            cCltrDialogHeaderBar1.Dock = System.Windows.Forms.DockStyle.Top;
            cCltrDialogHeaderBar1.Location = new System.Drawing.Point(0, 0);
            cCltrDialogHeaderBar1.Name = "cCltrDialogHeaderBar1";
            cCltrDialogHeaderBar1.Size = new System.Drawing.Size(638, 18);
            cCltrDialogHeaderBar1.TabIndex = 8;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(12, 28);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(619, 41);
            label1.TabIndex = 7;
            label1.Text = "This configurator lets you define existing tenants and configure how they should be recognized by the program. This will let you create separate sets of rules for each tenant.";
            // 
            // c2SeparatorHorizontal1
            // 
            c2SeparatorHorizontal1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            c2SeparatorHorizontal1.BrushColor = System.Drawing.Color.FromArgb(206, 209, 211);
            c2SeparatorHorizontal1.Location = new System.Drawing.Point(12, 67);
            c2SeparatorHorizontal1.Name = "c2SeparatorHorizontal1";
            c2SeparatorHorizontal1.PenDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            c2SeparatorHorizontal1.Size = new System.Drawing.Size(614, 2);
            c2SeparatorHorizontal1.TabIndex = 9;
            c2SeparatorHorizontal1.Text = "c2SeparatorHorizontal1";
            // 
            // m_wndLabelStatus
            // 
            this.m_wndLabelStatus.AutoSize = true;
            this.m_wndLabelStatus.ForeColor = System.Drawing.Color.FromArgb(255, 25, 0);
            this.m_wndLabelStatus.Location = new System.Drawing.Point(12, 80);
            this.m_wndLabelStatus.Name = "m_wndLabelStatus";
            this.m_wndLabelStatus.Size = new System.Drawing.Size(114, 13);
            this.m_wndLabelStatus.TabIndex = 0;
            this.m_wndLabelStatus.Text = "Loading. Please wait...";
            // 
            // m_wndList
            // 
            this.m_wndList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_wndList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colAttribute,
            this.colValue});
            this.m_wndList.FullRowSelect = true;
            this.m_wndList.HideSelection = false;
            this.m_wndList.Location = new System.Drawing.Point(12, 96);
            this.m_wndList.MultiSelect = false;
            this.m_wndList.Name = "m_wndList";
            this.m_wndList.Size = new System.Drawing.Size(538, 247);
            this.m_wndList.TabIndex = 1;
            this.m_wndList.UseCompatibleStateImageBehavior = false;
            this.m_wndList.View = System.Windows.Forms.View.Details;
            this.m_wndList.DeleteItems += new System.Func<System.Windows.Forms.ListView.SelectedListViewItemCollection, bool>(this.m_wndList_DeleteItems);
            // 
            // colName
            // 
            this.colName.Text = "Tenant name";
            this.colName.Width = 153;
            // 
            // colAttribute
            // 
            this.colAttribute.Text = "LDAP property";
            this.colAttribute.Width = 182;
            // 
            // colValue
            // 
            this.colValue.Text = "LDAP property value";
            this.colValue.Width = 164;
            // 
            // m_wndButtonAdd
            // 
            this.m_wndButtonAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_wndButtonAdd.Location = new System.Drawing.Point(556, 96);
            this.m_wndButtonAdd.Name = "m_wndButtonAdd";
            this.m_wndButtonAdd.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonAdd.TabIndex = 2;
            this.m_wndButtonAdd.Text = "Add...";
            this.m_wndButtonAdd.UseVisualStyleBackColor = true;
            this.m_wndButtonAdd.Click += new System.EventHandler(this.m_wndButtonAdd_Click);
            // 
            // m_wndButtonRemove
            // 
            this.m_wndButtonRemove.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_wndButtonRemove.Location = new System.Drawing.Point(556, 125);
            this.m_wndButtonRemove.Name = "m_wndButtonRemove";
            this.m_wndButtonRemove.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonRemove.TabIndex = 3;
            this.m_wndButtonRemove.Text = "Remove...";
            this.m_wndButtonRemove.UseVisualStyleBackColor = true;
            // 
            // m_wndButtonEdit
            // 
            this.m_wndButtonEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_wndButtonEdit.Location = new System.Drawing.Point(556, 154);
            this.m_wndButtonEdit.Name = "m_wndButtonEdit";
            this.m_wndButtonEdit.Size = new System.Drawing.Size(75, 23);
            this.m_wndButtonEdit.TabIndex = 4;
            this.m_wndButtonEdit.Text = "Edit...";
            this.m_wndButtonEdit.UseVisualStyleBackColor = true;
            this.m_wndButtonEdit.Click += new System.EventHandler(this.m_wndButtonEdit_Click);
            // 
            // m_wndOK
            // 
            this.m_wndOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_wndOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_wndOK.Location = new System.Drawing.Point(475, 349);
            this.m_wndOK.Name = "m_wndOK";
            this.m_wndOK.Size = new System.Drawing.Size(75, 23);
            this.m_wndOK.TabIndex = 5;
            this.m_wndOK.Text = "OK";
            this.m_wndOK.UseVisualStyleBackColor = true;
            this.m_wndOK.Click += new System.EventHandler(this.m_wndOK_Click);
            // 
            // m_wndCancel
            // 
            this.m_wndCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_wndCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_wndCancel.Location = new System.Drawing.Point(556, 349);
            this.m_wndCancel.Name = "m_wndCancel";
            this.m_wndCancel.Size = new System.Drawing.Size(75, 23);
            this.m_wndCancel.TabIndex = 6;
            this.m_wndCancel.Text = "Cancel";
            this.m_wndCancel.UseVisualStyleBackColor = true;
            this.m_wndCancel.Click += new System.EventHandler(this.m_wndCancel_Click);
            // 
            // CDlgMain
            // 
            this.AcceptButton = this.m_wndOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_wndCancel;
            this.ClientSize = new System.Drawing.Size(638, 384);
            this.Controls.Add(c2SeparatorHorizontal1);
            this.Controls.Add(cCltrDialogHeaderBar1);
            this.Controls.Add(label1);
            this.Controls.Add(this.m_wndCancel);
            this.Controls.Add(this.m_wndOK);
            this.Controls.Add(this.m_wndButtonEdit);
            this.Controls.Add(this.m_wndButtonRemove);
            this.Controls.Add(this.m_wndButtonAdd);
            this.Controls.Add(this.m_wndList);
            this.Controls.Add(this.m_wndLabelStatus);
            this.Icon = global::TenantsConfigurator.Properties.Resources.Program_Icon;
            this.Name = "CDlgMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CalneLia Exchange Rules tenants configurator";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
