using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ER.Shared.Settings;
using Settings;
using Settings.Actions;
using System.IO;

namespace MigrationTool.Debug
{
	/// <summary>
	/// Dialog that floods policy with rules.
	/// </summary>
	public partial class CDlgFlood : Form
	{
		/// <summary>
		/// CDlgFlood constructor.
		/// </summary>
		public CDlgFlood()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Gets LIST of created rules.
		/// </summary>
		public List<RuleDesc> Rules
		{
			get;
			set;
		}
		private void m_wndButtonCreate_Click( object sender, EventArgs e )
		{
			// Any exception, such as a non-numeric count or an unreadable template file, ends the
			// handler silently, leaving the dialog open and Rules unchanged.
			try
			{
				//don't continue if no data
				if ( string.IsNullOrEmpty( m_wndEditRulesCount.Text ) ) return;
				string strSignatureHtmlTemplate = m_wndTextBoxSignaturePath.Text.Trim();


				//create...
				List<RuleDesc> rules = new List<RuleDesc>();

				// A count of only spaces passes the emptiness check and fails here; zero or a
				// negative count gives an empty set that is still reported and accepted.
				int nRules = int.Parse( m_wndEditRulesCount.Text.Trim() );
				for ( int rule = 0; rule<nRules; rule++ )
				{
					//create default rule
					RuleDesc ruleNew = new RuleDesc();
					ruleNew.ID = Guid.NewGuid().ToString();
					// Names are zero-based: a count of 3 gives "Rule 0" to "Rule 2".
					ruleNew.Name = string.Format( "Rule {0}", rule );
					ruleNew.Active = true;
					ruleNew.Description = "dupa";

					ruleNew.ProcessingOptions.StopProcessingMoreRules = false;

					//add action
					if ( m_wndCheckboxAddDisclaimerAction.Checked )
					{
						// The template file is read again for every rule.
						ruleNew.Actions.Add( CreateActionDisclaimer( strSignatureHtmlTemplate ) );
					}

					//add rule to rules set
					rules.Add( ruleNew );
				}

				//update input variable
				Rules = rules;

				MessageBox.Show( string.Format( "{0} rules created.", nRules ) );

				DialogResult = System.Windows.Forms.DialogResult.OK;
				Close();
			}
			catch {}
		}
		/// <summary>
		/// Creates a disclaimer action inserted at the bottom, using the given HTML template file.
		/// </summary>
		/// <param name="htmlTemplatePath">Path of the HTML template file.</param>
		/// <returns>The created action.</returns>
		private IRuleActionDesc CreateActionDisclaimer( string htmlTemplatePath )
		{
			ActionApplyInsertDisclaimer action = new ActionApplyInsertDisclaimer();

			action.CompositionLayout.Html.Top.Visible = false;
			action.CompositionLayout.Html.Bottom.Visible = true;
			action.CompositionLayout.Html.Left.Visible = false;
			action.CompositionLayout.Html.Right.Visible = false;

			string strHtmlTemplate = 
				File.ReadAllText( htmlTemplatePath );
			action.CompositionLayout.Html.Bottom.Content = strHtmlTemplate;

			action.CompositionLayout.Html.Bottom.Options.DoNotInsertIfAlreadyExists = false;
			action.CompositionLayout.Html.Bottom.AfterReplyMessage = false;

			return action;
		}
	}
}
