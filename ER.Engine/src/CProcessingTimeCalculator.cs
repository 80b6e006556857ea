/*
 * Times the span from construction to Dispose and reports it in milliseconds to the engine's stats
 * calculator.
 */
using System;
using C2Common.Patterns;

namespace ER.Engine
{
	internal class CProcessingTimeCalculator : IDisposable
	{
		public CProcessingTimeCalculator()
		{
		}

		public void Dispose()
		{
			TimeSpan time = DateTime.Now - m_timeStart;
            CSingletonT<CEngineState>.Instance.StatsCalculator.ReportMessage(time.TotalMilliseconds);
		}

		/// <summary>
		/// The field initializer runs at construction, so the measured span starts when the object
		/// is created.
		/// </summary>
		private DateTime m_timeStart = DateTime.Now;
	}
}
