/*
 * List of preprocessor actions with ID-based de-duplication and an exact-type presence check.
 */
using System.Collections.Generic;
using C2Common.Patterns;

namespace ER.Engine.Processor.Preprocessor
{
	internal class CPreprocessorActionsContainer : List<IPreprocessorAction>
	{
		public void AddIfNotExists( IPreprocessorAction actionNew )
		{
			foreach( IPreprocessorAction action in this )
			{
				// The first action added with a given ID wins, and later ones are dropped.
				if( action.ID == actionNew.ID )
				{
					// Already added
					return;
				}
			}

			Add( actionNew );
		}

		public bool HasItemsOfType<T>()
		{
			foreach( IPreprocessorAction action in this )
			{
				// Exact type equality, so subclasses of T are not found.
				if( action.GetType() == typeof( T ) )
				{
					return true;
				}
			}

			return false;
		}
	}
}
