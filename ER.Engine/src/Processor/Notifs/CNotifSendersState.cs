/*
 * Rate-limits each notification sender type by keeping its last permitted time, measured with
 * local DateTime.Now.
 */
using System;
using System.Collections.Generic;

namespace ER.Engine.Processor.Notifs
{
	internal class CNotifSendersState
	{
		private Dictionary<Type, DateTime> m_data = new Dictionary<Type, DateTime>();

		public CNotifSendersState()
		{
		}
		
		public bool CanProceed( Type senderType, TimeSpan spanMinimum )
		{
			DateTime timeLast = default(DateTime);
			DateTime timeCurrent = DateTime.Now;
			// The first call for a type always succeeds. Later calls inside the span fail without
			// moving the stamp: with a one-hour span and a last stamp at 10:00, a call at 10:30
			// fails and one at 11:05 succeeds and re-stamps.
			if( m_data.TryGetValue( senderType, out timeLast ) )
			{
				var spanDiff = timeCurrent - timeLast;
				if( spanDiff < spanMinimum )
				{
					// Can Proceed only after span
					return false;
				}

				m_data.Remove( senderType );
			}

			m_data.Add( senderType, timeCurrent );
			return true;
		}

		public void Reset()
		{
			m_data.Clear();
		}
	}
}
