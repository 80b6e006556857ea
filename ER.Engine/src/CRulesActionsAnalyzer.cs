/*
 * Decides which rule actions may run on a message, based on whether it is encrypted or
 * secure-enveloped. The constructor classifies the message once. For encrypted or secure-envelope
 * types it also scans the rules for any action that needs an envelope. IsActionSupported then
 * checks an action's exact runtime type against the allow-list for that classification. Plain
 * messages allow everything.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Common;
using ER.Engine.MessageModel;
using ER.Shared.Settings;
using C2Common.Patterns;
using Settings.Actions;

namespace ER.Engine
{
	internal class CRulesActionsAnalyzer
	{
		#region Конструкторы

		public CRulesActionsAnalyzer( IEnumerable<IRule> rules, CMessage message )
		{
			m_rules = rules;
			m_message = message;
			// The encrypted and envelope types are tested first, so IsSecureMessageEnvelope is
			// only consulted for the remaining types.
			if( message.MessageType == EnumMessageType.Type_OpenPGP_Encrypted || message.MessageType == EnumMessageType.Type_SecureEnvelope )
			{
				m_nMessageType = EnumSecureMessageType.typeSecure;

				// Поиск правил, применяющихся для защищённого сообщения, и определения, нужен ли конверт.
				foreach( IRule rule in rules )
				{
					// Matches exact runtime types, so a subclass of a listed action does not
					// count. One match, such as ActionAddAttachment in any rule, is enough to
					// require an envelope.
					if( rule.Actions.Select( x => x.GetType() ).Intersect( m_ActionsRequiredEnveloped ).Any() )
					{
						m_bRequireEnvelope = true;
						break;
					}
				}
			}
			else if( message.IsSecureMessageEnvelope )
			{
				m_nMessageType = EnumSecureMessageType.typeEnvelope;
			}
		}

		#endregion

		#region Методы

		public bool RequireEnvelope()
		{
			return m_bRequireEnvelope;
		}

		public bool IsActionSupported( IRuleActionDesc action )
		{
			// A null action is reported as unsupported in every classification.
			if( action == null )
			{
				return false;
			}

			switch( m_nMessageType )
			{
				case EnumSecureMessageType.typeSecure:
					// Example: for an OpenPGP-encrypted message with an envelope-needing rule,
					// ActionModifySubject passes but ActionAutoRespond does not, since only the
					// narrower list applies.
					IEnumerable<Type> listSupportableActions = m_bRequireEnvelope ? m_ActionsSupported_EnvelopeRequired : m_ActionsSupported_EnvelopeNotRequired;
					return listSupportableActions.Contains( action.GetType() );
				case EnumSecureMessageType.typeEnvelope:
					return m_ActionsSupportedOnEvelopeMessage.Contains( action.GetType() );
			}

			// typeNormal falls through to here, so ordinary messages accept any non-null action.
			return true;
		}

		#endregion

		#region Поля

		#region Константы, перечисления

		private enum EnumSecureMessageType
		{
			typeNormal,
			typeSecure,
			typeEnvelope
		};

		#endregion

		/// <summary>
		/// Список действий, недопустимых без конверта
		/// </summary>
		private IEnumerable<Type> m_ActionsRequiredEnveloped = new List<Type>()
		{
			typeof( ActionAddAttachment ),
			typeof( ActionApplyFullComposition ),
			typeof( ActionApplyInsertDisclaimer ),
			typeof( ActionApplyInsertSignature )
		};

		/// <summary>
		/// Список всех действий, которые допустимы без конверта
		/// </summary>
		private IEnumerable<Type> m_ActionsSupported_EnvelopeNotRequired = new List<Type>()
		{
			typeof( ActionAddRecipients ),
			typeof( ActionAutoRespond ),
			typeof( ActionBlockMessage ),
			typeof( ActionForwardMessage2 ),
			typeof( ActionModifySubject ),
			typeof( ActionSenderAddressRewrite2 )
		};

		/// <summary>
		/// Список всех действий, которые допустимы, когда требуется конверт
		/// </summary>
		private IEnumerable<Type> m_ActionsSupported_EnvelopeRequired = new List<Type>()
		{
			typeof( ActionAddRecipients ),
			typeof( ActionBlockMessage ),
			typeof( ActionModifySubject ),
			typeof( ActionSenderAddressRewrite2 )
		};

		/// <summary>
		/// Список всех действий, которые допустимы на конверте
		/// </summary>
		private IEnumerable<Type> m_ActionsSupportedOnEvelopeMessage = new List<Type>()
		{
			typeof( ActionAddAttachment ),
			typeof( ActionAddRecipients),
			typeof( ActionAutoRespond ),
			typeof( ActionApplyFullComposition ),
			typeof( ActionBlockMessage ),
			typeof( ActionForwardMessage2 ),
			typeof( ActionApplyInsertDisclaimer ),
			typeof( ActionApplyInsertSignature ),
			typeof( ActionModifySubject ),
			typeof( ActionSenderAddressRewrite2 )
		};


		private IEnumerable<IRule> m_rules;
		private CMessage m_message;
		/// <summary>
		/// Stays false unless the message was classified as secure and a rule contained an
		/// envelope-requiring action.
		/// </summary>
		private bool m_bRequireEnvelope;
		private EnumSecureMessageType m_nMessageType;

		#endregion
	}
}
