namespace MigrationTool.Debug
{
	partial class CDlgFlood
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_wndEditRulesCount = new System.Windows.Forms.TextBox();
			this.m_wndButtonCreate = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.m_wndCheckboxAddDisclaimerAction = new System.Windows.Forms.CheckBox();
			this.m_wndTextBoxSignaturePath = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_wndEditRulesCount
			// 
			this.m_wndEditRulesCount.Location = new System.Drawing.Point( 102, 12 );
			this.m_wndEditRulesCount.Name = "m_wndEditRulesCount";
			this.m_wndEditRulesCount.Size = new System.Drawing.Size( 100, 20 );
			this.m_wndEditRulesCount.TabIndex = 0;
			// 
			// m_wndButtonCreate
			// 
			this.m_wndButtonCreate.Location = new System.Drawing.Point( 580, 317 );
			this.m_wndButtonCreate.Name = "m_wndButtonCreate";
			this.m_wndButtonCreate.Size = new System.Drawing.Size( 75, 23 );
			this.m_wndButtonCreate.TabIndex = 1;
			this.m_wndButtonCreate.Text = "Create";
			this.m_wndButtonCreate.UseVisualStyleBackColor = true;
			this.m_wndButtonCreate.Click += new System.EventHandler( this.m_wndButtonCreate_Click );
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point( 12, 15 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 67, 13 );
			this.label1.TabIndex = 2;
			this.label1.Text = "Rules count:";
			// 
			// m_wndCheckboxAddDisclaimerAction
			// 
			this.m_wndCheckboxAddDisclaimerAction.AutoSize = true;
			this.m_wndCheckboxAddDisclaimerAction.Location = new System.Drawing.Point( 102, 51 );
			this.m_wndCheckboxAddDisclaimerAction.Name = "m_wndCheckboxAddDisclaimerAction";
			this.m_wndCheckboxAddDisclaimerAction.Size = new System.Drawing.Size( 129, 17 );
			this.m_wndCheckboxAddDisclaimerAction.TabIndex = 3;
			this.m_wndCheckboxAddDisclaimerAction.Text = "Add Disclaimer Action";
			this.m_wndCheckboxAddDisclaimerAction.UseVisualStyleBackColor = true;
			// 
			// m_wndTextBoxSignaturePath
			// 
			this.m_wndTextBoxSignaturePath.Location = new System.Drawing.Point( 102, 74 );
			this.m_wndTextBoxSignaturePath.Name = "m_wndTextBoxSignaturePath";
			this.m_wndTextBoxSignaturePath.Size = new System.Drawing.Size( 357, 20 );
			this.m_wndTextBoxSignaturePath.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point( 12, 77 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 79, 13 );
			this.label2.TabIndex = 2;
			this.label2.Text = "Signature path:";
			// 
			// CDlgFlood
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 667, 352 );
			this.Controls.Add( this.m_wndCheckboxAddDisclaimerAction );
			this.Controls.Add( this.label2 );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.m_wndButtonCreate );
			this.Controls.Add( this.m_wndTextBoxSignaturePath );
			this.Controls.Add( this.m_wndEditRulesCount );
			this.Name = "CDlgFlood";
			this.Text = "CDlgFlood";
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TextBox m_wndEditRulesCount;
		private System.Windows.Forms.Button m_wndButtonCreate;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox m_wndCheckboxAddDisclaimerAction;
		private System.Windows.Forms.TextBox m_wndTextBoxSignaturePath;
		private System.Windows.Forms.Label label2;
	}
}
