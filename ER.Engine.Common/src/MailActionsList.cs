using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections;
using System.Linq;

namespace ER.Engine.Common
{
	[DataContract(Namespace = Settings.CSettingsGeneral.strDataContractNamespace)]
	public class MailActionsList : IEnumerable<IMailAction>
	{
		/// <summary>
		/// Serialized as a private member, so every concrete action type in the list must be a
		/// known type of the enclosing contract, or serialization fails.
		/// </summary>
		[DataMember]
		List<IMailAction> Items = new List<IMailAction>();

		public MailActionsList()
		{
		}

		public void Add(IMailAction action)
		{
			Items.Add(action);
		}

		/// <summary>
		/// A null sequence is ignored, but the single-item Add accepts null and stores it.
		/// </summary>
		public void Add(IEnumerable<IMailAction> actions)
		{
			if (actions != null)
			{
				Items.AddRange(actions);
			}
		}

		/// <summary>
		/// Lazily evaluated over Items, so changes to the list before enumeration appear in the
		/// result, and null entries are skipped by the type test.
		/// </summary>
		public IEnumerable<T> GetActions<T>() where T : class
		{
			return Items.Where(x => x is T).Select(x => x as T);
		}

		/// <summary>
		/// Returns null when the item at iIndex is not a T; an index out of range throws.
		/// </summary>
		public T GetActionAt<T>(int iIndex) where T : class
		{
			return Items[iIndex] as T;
		}

		/// <summary>
		/// A null match throws, as List.RemoveAll requires.
		/// </summary>
		public void RemoveAll (System.Predicate<IMailAction> match)
		{
			Items.RemoveAll(match);
		}

		public int Count
		{
			get
			{
				return Items.Count;
			}
		}

		#region IEnumerable<IMailAction> Members

		/// <summary>
		/// enumerates all the objects in the list
		/// </summary>
		/// <returns>the enumerator for all the objects in the list</returns>
		public IEnumerator<IMailAction> GetEnumerator()
		{
			return Items.GetEnumerator();
		}

		#endregion
		#region IEnumerable Members

		/// <summary>
		/// enumerates all the objects in the list
		/// </summary>
		/// <returns>the enumerator for all the objects in the list</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return Items.GetEnumerator();
		}
		#endregion
	}
}
