/*
 * Data-contract-serializable list of rule descriptions, kept unique by ID through Add.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using ER.Shared.Settings;
using Settings;
using System.Runtime.Serialization;

namespace ER.Engine.Settings
{
	[CollectionDataContract( Namespace = global::Settings.CSettingsGeneral.strDataContractNamespace )]
	internal class CRulesContainer : IEnumerable<RuleDesc>
	{
		#region Конструкторы

		public CRulesContainer()
		{
		}

		public CRulesContainer( IEnumerable<RuleDesc> rules )
		{
			// A null sequence yields an empty container rather than an exception.
			if( rules != null )
			{
				m_rules.AddRange( rules );
			}
		}

		#endregion

		#region Методы

		internal void Clear()
		{
			m_rules.Clear();
		}

		/// <summary>
		/// Add rule to collection, if not exists
		/// Replace if already exists
		/// </summary>
		/// <param name="rule"></param>
		public void Add( RuleDesc rule )
		{
			// An existing ID is replaced in place, so the rule keeps its position; a new ID is
			// appended at the end.
			int nInd = m_rules.FindIndex( x => { return x.ID == rule.ID; } );
			if( nInd >= 0 )
			{
				m_rules[nInd] = rule;
				return;
			}

			m_rules.Add( rule );
		}

		public void Remove( string strRuleID )
		{
			// Removes every rule with this ID; an unknown ID changes nothing.
			m_rules.RemoveAll( x => { return x.ID == strRuleID; } );
		}

		public RuleDesc FindRuleByID( string strRuleID )
		{
			// Returns the first match, or the default value when no rule has this ID.
			return m_rules.FirstOrDefault( x => { return x.ID == strRuleID; } );
		}

		#endregion

		#region Методы IEnumerable

		public IEnumerator<RuleDesc> GetEnumerator()
		{
			return m_rules.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_rules.GetEnumerator();
		}

		#endregion

		#region Поля

		private List<RuleDesc> m_rules = new List<RuleDesc>();

		#endregion
	}
}
