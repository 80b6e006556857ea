namespace ER.Attendant.Service
{
    partial class ProjectInstaller
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.m_processInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.m_serviceInstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // m_processInstaller
            // 
            this.m_processInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.m_processInstaller.Password = null;
            this.m_processInstaller.Username = null;
            // 
            // m_serviceInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.m_processInstaller,
            this.m_serviceInstaller});
           
        }

        #endregion

        private System.ServiceProcess.ServiceProcessInstaller m_processInstaller;
        private System.ServiceProcess.ServiceInstaller m_serviceInstaller;
    }
}
