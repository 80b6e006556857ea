/*
 * Builds the secure-message wrap action that stands in for an incoming message. Proceed registers
 * the given rules with the engine's shared SecureItemsRules store and keeps the returned id. It
 * then turns the envelope template's images into attachments and renders the template into an HTML
 * string. Next it loads a composition layout from a fixed XML file and composes it against a
 * CMessageEmptyBody built from the message, with placeholders able to draw on the rendered
 * envelope. The composed HTML becomes the action body. The nested parameter classes carry the
 * shared context, sender properties and template between the two rendering steps.
 */
using ER.Engine.Common;
using ER.Engine.MessageModel;
using ER.Shared.Html;
using ER.Shared.MessageComposition.Processor;
using ER.Shared.RulesProcessor;
using ER.Shared.RulesProcessor.Cache;
using ER.Shared.RulesProcessor.Parser;
using ER.Shared.Settings;
using ER.Shared.Settings.Disclaimers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace ER.Engine.Processor
{
	
	class CActionExecutorWrapMessage
	{
		/// <summary>
		/// Inputs for the composition step, all set once in the constructor.
		/// </summary>
		private class CCompositionExecutorParams
		{
			public CCompositionExecutorParams(IRulesProcessorContext context, ADPropertiesCollection senderAdProps, global::Common.IMessageProperties message, MailActionWrapSecureMessage actionWcf, string strAutorespondMessage, CompositionLayoutsContainer compositionLayout, TemplateTextHtml template)
			{
				this.RulesProcessorContext = context;
				this.SenderADProps = senderAdProps;
				this.Message = message;
				this.ActionWcf = actionWcf;
				this.AutorespondMessage = strAutorespondMessage;
				this.CompositionLayout = compositionLayout;
				this.Template = template;
			}

            public IRulesProcessorContext RulesProcessorContext { get; private set; }

			public ADPropertiesCollection SenderADProps
			{
				get; private set;
			}

			public global::Common.IMessageProperties Message
			{
				get; private set;
			}

			public MailActionWrapSecureMessage ActionWcf
			{
				get; private set;
			}

			public string AutorespondMessage
			{
				get; private set;
			}

			/// <summary>
			/// Unlike the other properties, this one can be replaced after construction.
			/// </summary>
			public CompositionLayoutsContainer CompositionLayout { get; set; }

			public TemplateTextHtml Template
			{
				get; private set;
			}
		}

		private class CWrapMessageCompositonExecutorHtml
		{
            /// <summary>
            /// Sets ActionWcf.Body as a side effect and returns nothing. The layout HTML is
            /// composed around the message body text, and each placeholder string is parsed by the
            /// delegate.
            /// </summary>
            public void Proceed(CCompositionExecutorParams executorParams)
			{
				// This context is built with the envelope template's placeholders and goes only to
				// the autorespond calculator. The parser itself gets a second context built with
				// the layout's placeholders.
				CParserContext parserParams = new CParserContext(executorParams.SenderADProps, executorParams.RulesProcessorContext.UsersCache.PropertyNamesCollection, executorParams.Message, executorParams.RulesProcessorContext.AgentLogFile, executorParams.RulesProcessorContext.Services, executorParams.Template.Placeholders, executorParams.RulesProcessorContext.OrganizationContext);

				CMessageCompositionExecutorHtml composition = new CMessageCompositionExecutorHtml(executorParams.Message.Body.Text, executorParams.CompositionLayout.Html, executorParams.RulesProcessorContext.AgentLogFile);
				composition.PlaceholdersReplacer = delegate(string s)
				{

					// A new calculator and parser are built on every delegate call, so no parser
					// state carries over from one placeholder to the next.
					CPlaceholderValueCalculatorAutoRespond customPlaceholderValueCalculator =
						new CPlaceholderValueCalculatorAutoRespond(parserParams,
															executorParams.AutorespondMessage);

					// Text mode with the layout's images, unlike the DesignTime pass used for the
					// envelope template.
					CParserHtml parser = new CParserHtml(CParserHtml.ParserWorkingMode.Text, executorParams.CompositionLayout.Html.Images);
					parser.CustomPlaceholdersCalculator = customPlaceholderValueCalculator;
					parser.Proceed(s, new CParserContext(
														executorParams.SenderADProps,
														executorParams.RulesProcessorContext.UsersCache.PropertyNamesCollection,
														executorParams.Message,
														executorParams.RulesProcessorContext.AgentLogFile,
														executorParams.RulesProcessorContext.Services,
														executorParams.CompositionLayout.Html.Placeholders,
														executorParams.RulesProcessorContext.OrganizationContext));

					return parser.Result;
				};
				CMessageCompositionExecutorResultBody result = composition.Proceed();
				string strComposition = result.Text;

				// The composed text is stored as highly formatted mail with Unicode encoding.
				executorParams.ActionWcf.Body = new EmailBody(strComposition, global::Common.EnumMailFormat.HighlyFormatted, Encoding.Unicode);
			}
		}

		/// <summary>
		/// Inputs for rendering the envelope template, all set once in the constructor.
		/// </summary>
		private class CTemplateExecutorParams
		{
			public CTemplateExecutorParams(IRulesProcessorContext context, ADPropertiesCollection senderAdProps, CMessage message, List<EmailAttachmentAdded> attachments, TemplateTextHtml template)
			{
				this.RulesProcessorContext = context;
				this.SenderADProps = senderAdProps;
				this.Message = message;
				this.Attachments = attachments;
				this.Template = template;
			}

            public IRulesProcessorContext RulesProcessorContext { get; private set; }

			public ADPropertiesCollection SenderADProps
			{
				get; private set;
			}

			public CMessage Message
			{
				get; private set;
			}

			public List<EmailAttachmentAdded> Attachments
			{
				get; private set;
			}

			public TemplateTextHtml Template
			{
				get; private set;
			}
		}

		private class CWrapMessageTemplateExecutorHtml
		{
			/// <summary>
			/// Parses the template content in DesignTime mode against its own images and
			/// placeholders, and returns the parser's result string.
			/// </summary>
			public string Proceed(CTemplateExecutorParams executorParams)
			{
				CParserContext parserParams = new CParserContext(executorParams.SenderADProps, executorParams.RulesProcessorContext.UsersCache.PropertyNamesCollection, executorParams.Message, executorParams.RulesProcessorContext.AgentLogFile, executorParams.RulesProcessorContext.Services, executorParams.Template.Placeholders, executorParams.RulesProcessorContext.OrganizationContext);

				CParserHtml parser = new CParserHtml(CParserHtml.ParserWorkingMode.DesignTime, executorParams.Template.Images);
				parser.Proceed(executorParams.Template.Content, parserParams);
				return parser.Result;
			}
		}

		public CActionExecutorWrapMessage(CRulesProcessorContext context, CMessage message)
		{
			this.m_context = context;
			this.m_message = message;
		}

        CRulesProcessorContext m_context;
		CMessage m_message;

		public MailActionWrapSecureMessage Proceed(IEnumerable<ER.Shared.Settings.IRule> rules)
		{
			// The envelope template comes from the process-wide engine state, so every wrap action
			// uses the same settings.
			TemplateTextHtml templateWrapMessageEnvelope = C2Common.Patterns.CSingletonT<CEngineState>.Instance.AdvancedSettings.SecureMessageSettings.EnvelopeBodyTemplate;

			List<EmailAttachmentAdded> attachments = new List<EmailAttachmentAdded>();
			// Each cloned image becomes one attachment. A null clone result leaves the list empty
			// instead of failing.
			var imagesTemp = C2Common.CObjectCloner<CompositionImages>.ProceedWcf(templateWrapMessageEnvelope.Images);
			if (imagesTemp != null)
			{
				foreach (var compositionImage in imagesTemp)
				{
					attachments.Add(new EmailAttachmentAdded(compositionImage));
				}
			}

			// The sender's directory properties are looked up by address once and passed to both
			// rendering steps.
			ADPropertiesCollection senderAdProps = m_context.UsersCache.FindUser(m_message.Sender.Address);
			MailActionWrapSecureMessage actionWcf = new MailActionWrapSecureMessage();
			actionWcf.Subject = m_message.Subject;
			// The rules go into the shared engine store, and only the returned id travels with the
			// action.
			actionWcf.RulesSetId = C2Common.Patterns.CSingletonT<CEngineState>.Instance.SecureItemsRules.AddRules(rules);
			CWrapMessageTemplateExecutorHtml templateExecutor = new CWrapMessageTemplateExecutorHtml();
			CTemplateExecutorParams templateExecutorParams = new CTemplateExecutorParams(m_context, senderAdProps, m_message, attachments, templateWrapMessageEnvelope);
			// The envelope must be rendered first, because its output string is passed into the
			// composition parameters below.
			string strAutorespondMessage = templateExecutor.Proceed(templateExecutorParams);
            
			CMessageEmptyBody emptyBodyMessage = new CMessageEmptyBody(m_message);

			CompositionLayoutsContainer compositionLayout = GetCompositionLayout();

			CWrapMessageCompositonExecutorHtml wrapMessageCompositionExecutor = new CWrapMessageCompositonExecutorHtml();
			CCompositionExecutorParams compositionExecutorParams = new CCompositionExecutorParams(m_context, senderAdProps, emptyBodyMessage, actionWcf, strAutorespondMessage, compositionLayout, templateWrapMessageEnvelope);
			wrapMessageCompositionExecutor.Proceed(compositionExecutorParams);

			// Attachments are copied into the action last, after both rendering steps have run.
			actionWcf.Attachments = attachments.ToArray();
			return actionWcf;
		}

		private ER.Shared.Settings.Disclaimers.CompositionLayoutsContainer GetCompositionLayout()
		{
            // The layout path is fixed and relative to the application base directory, so a
            // missing file makes XmlReader.Create throw to the caller.
            string compositionLayoutPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"AutorespondCompositions\autorespond without original message.xml");

            DataContractSerializer dcs = new DataContractSerializer(typeof(CompositionLayoutsContainer));
            using (XmlReader reader = XmlReader.Create(compositionLayoutPath))
            {
                // The `as` cast yields null if the XML holds a different type, and Proceed would
                // then fail when it reads the layout's Html. The using block disposes the reader
                // whether or not ReadObject succeeds.
                return dcs.ReadObject(reader) as CompositionLayoutsContainer;
            }
		}
	}
}
