/*
 * Preprocessor action holding keyword-filter conditions and an ID.
 * CPreprocessorActionsContainer.AddIfNotExists compares that ID, so two actions with equal IDs are
 * treated as duplicates.
 */
using ER.Engine.Common;
using Settings.Filters;
using C2Common.Patterns;

namespace ER.Engine.Processor.Preprocessor
{
	internal class CPreprocessorActionRemoveKeyword : IPreprocessorAction
	{
		#region Конструкторы

		public CPreprocessorActionRemoveKeyword( FilterFindKeyword conditions, string strID )
		{
			m_conditions = conditions;
			m_strID = strID;
		}

		#endregion

		#region Методы IPreprocessorAction

		public FilterFindKeyword Conditions
		{
			get
			{
				return m_conditions;
			}
		}

		public string ID
		{
			get
			{
				return m_strID;
			}
		}

		#endregion

		#region Поля

		private string m_strID;
		private FilterFindKeyword m_conditions;

		#endregion
	}
}
