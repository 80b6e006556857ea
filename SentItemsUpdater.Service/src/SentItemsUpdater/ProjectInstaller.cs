using System.ComponentModel;
using System.Configuration.Install;

namespace SentItemsUpdater
{
    /// <summary>
    /// Summary description for ProjectInstaller.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Username and Password are null, so installation prompts for the account the service runs
        /// under.
        /// </summary>
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstallerSentItemsUpdater;
        private System.ServiceProcess.ServiceInstaller serviceInstallerSentItemsUpdater;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ProjectInstaller()
            : base()
        {
            // This call is required by the Designer.
            InitializeComponent();

           
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only when called from Dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstallerSentItemsUpdater = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstallerSentItemsUpdater = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstallerSentItemsUpdater
            // 
            this.serviceProcessInstallerSentItemsUpdater.Password = null;
            this.serviceProcessInstallerSentItemsUpdater.Username = null;
            // 
            // serviceInstallerSentItemsUpdater
            // 
            this.serviceInstallerSentItemsUpdater.Description = "CalneLia -  SentItemsUpdater";
            this.serviceInstallerSentItemsUpdater.DisplayName = "SentItemsUpdater";
            this.serviceInstallerSentItemsUpdater.ServiceName = "CalneLia Sent Items Update";
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstallerSentItemsUpdater,
            this.serviceInstallerSentItemsUpdater});

        }
        #endregion
    }
}
