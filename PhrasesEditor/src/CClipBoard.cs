/*
 * Holds phrases that were copied or cut from a phrase container and returns deep copies on paste,
 * which the caller adds to its target container. On the first paste after a cut, the original
 * phrases are removed from their source container.
 */
using Settings.Phrases;
using System.Collections.Generic;
using System.IO;

using System.Runtime.Serialization;

namespace PhrasesEditor
{
	class CClipBoard
	{
		List<Phrase> m_listPrase;
		PhrasesContainer m_cutContainer;
		EnumeActionType m_lastAction;

		public CClipBoard()
		{
			m_listPrase = new List<Phrase>();
		}

		internal void Add(Phrase phrase, EnumeActionType action, PhrasesContainer conteiner)
		{
			m_cutContainer = conteiner;
			m_listPrase.Add(phrase);
			m_lastAction = action;
		}

		internal void Clear()
		{
			m_listPrase.Clear();
		}

		internal List<Phrase> Paste(PhrasesContainer conteiner)
		{
			List<Phrase> list = new List<Phrase>();

			// Pasting a cut back into a container that already holds its first phrase returns an
			// empty list and removes nothing.
			if (m_listPrase.Count > 0 && m_lastAction == EnumeActionType.Cut && conteiner.Phrases.Contains(m_listPrase[0]))
			{
				return list;
			}

			foreach (var prase in m_listPrase)
			{
				list.Add(Clone(prase));
			}

			if (m_lastAction == EnumeActionType.Cut && list.Count > 0)
			{
				foreach (var prase in m_listPrase)
				{
					if (m_cutContainer.Phrases.Contains(prase))
						m_cutContainer.Phrases.Remove(prase);
				}
			}

			// Later pastes see Paste rather than Cut, so they return fresh copies without removing
			// anything.
			m_lastAction = EnumeActionType.Paste;

			return list;
		}

		internal int Count { get { return m_listPrase.Count; } }


		/// <summary>
		///  Tworzy gleboka kopie frazy przez serializacje.
		/// </summary>
		/// <param name="orginal"></param>
		/// <returns></returns>
		public Phrase Clone(Phrase orginal)
		{
			Phrase newPhrase = new Phrase();

			DataContractSerializer serializer = new DataContractSerializer(typeof(Phrase));
			Stream stream = new MemoryStream();
			using (stream)
			{
				serializer.WriteObject(stream, orginal);
				// Rewinds the stream, because writing left its position at the end.
				stream.Seek(0, SeekOrigin.Begin);
				newPhrase = (Phrase)serializer.ReadObject(stream);
			}	

			return newPhrase;
		}
	}
}
