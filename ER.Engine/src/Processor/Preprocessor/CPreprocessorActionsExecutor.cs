/*
 * Runs the collected preprocessor actions on a message in container order, through a single
 * CExecutorPreprocessor built on the shared rules context.
 */
using System;
using ER.Engine.MessageModel;
using ER.Engine.Common;
using ER.Shared.RulesProcessor;
using C2Common.Patterns;

namespace ER.Engine.Processor.Preprocessor
{
	internal class CPreprocessorActionsExecutor
	{
		#region Конструкторы

		public CPreprocessorActionsExecutor( IRulesProcessorContext context, CPreprocessorActionsContainer actionsContainer )
		{
			m_context = context;
			m_actionsContainer = actionsContainer;
		}

		#endregion

		#region Методы

		public void Proceed( CMessage message, MailProcessingResponse response )
		{
			// A null or empty container is a no-op, so the message is left as it came.
			if( m_actionsContainer == null || m_actionsContainer.Count < 1 )
			{
				return;
			}

			// Encrypted, secure-envelope and envelope messages are skipped entirely and only an
			// info line is logged; none of the actions run on them.
			if( message.MessageType == global::Common.EnumMessageType.Type_SecureEnvelope || 
                message.MessageType == global::Common.EnumMessageType.Type_OpenPGP_Encrypted ||
                message.IsSecureMessageEnvelope)
			{
				CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage( "Preprocessor actions cannot be executed on encrypted or digitally signed message." );
				return;
			}

			var executor = new CExecutorPreprocessor( m_context );
			foreach( IPreprocessorAction action in m_actionsContainer )
			{
				executor.Proceed( action, message, response );
			}		
		}

		#endregion

		#region Поля

		private CPreprocessorActionsContainer m_actionsContainer;
		private IRulesProcessorContext m_context;

		#endregion
	}
}
