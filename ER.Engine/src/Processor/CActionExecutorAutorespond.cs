/*
 * Builds auto-reply mail actions for one incoming message under an auto-respond rule action.
 * Proceed decides whom each reply is made for. When the rule's sender is the original recipient,
 * To and Cc entries that are not envelope recipients are looked up in the directory as
 * distribution groups, and one reply is made for each group that holds at least one remaining
 * envelope recipient; each recipient still left gets its own reply. CreateReplyAction fills each
 * reply in a fixed order: sender, loop-protected recipients, attachments, template evaluation,
 * composition into an XML layout, then subject. The nested executor classes pick the plain-text or
 * HTML path by mail format, and the constructor's context, message and trace are shared by every
 * step.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

using C2Common;
using C2Common.LogFile;
using C2Common.AD;
using C2Common.Patterns;

using Common;
using Common.Trace;

using ER.Engine.Common;
using ER.Engine.MessageModel;
using ER.Engine.Processor.Services;

using ER.Shared.MessageComposition.Processor;
using ER.Shared.RulesProcessor;
using ER.Shared.RulesProcessor.Cache;
using ER.Shared.RulesProcessor.Parser;
using ER.Shared.Settings.Disclaimers;

using Settings;
using Settings.Actions;

#endregion

namespace ER.Engine.Processor
{
	/// <summary>
	/// Auto respond to action processor
	/// </summary>
	class CActionExecutorAutorespond
	{
		/// <summary>
		/// Initializes a new instance of the CActionExecutorAutorespond class.
		/// </summary>
		public CActionExecutorAutorespond(CRulesProcessorContext context, CMessage message, CTraceItemAction trace)
		{
			m_context = context;
			m_message = message;
			m_trace = trace;
		}

		/// <summary>
		///  Proceed 'auto reply' actions
		/// </summary>
		public List<ER.Engine.Common.MailActionAutoRespond> Proceed(ActionAutoRespond action)
		{
			// Collects one entry per reply made by CreateReplyAction; it is returned to the caller
			// and is empty when nothing produced a reply.
			List<ER.Engine.Common.MailActionAutoRespond> listActionsWcf = new List<ER.Engine.Common.MailActionAutoRespond>();

			// Both distribution and universal distribution have 'expand groups on send' enabled.
			// If a user is a member of a distribution group and receives an autoresponse for an email which was sent to that distribution group, the autoresponse will also be sent to the group.
			// Let’s look for replies to be sent to the original distribution group to-fields.        

			// Find all recipients addresses
			List<string> recipientsAdresses = m_message.Recipients.Select(x => x.Address.SmtpAddress).ToList();

			// Find group addresses in email envelope
			List<string> groupsAdresses = m_message.AddressFields.To.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries).ToList();
			// To and Cc are split on ';' with empty entries dropped. Entries are not trimmed, so
			// "a; b" yields " b", which will not equal a recipient address.
			groupsAdresses.AddRange(m_message.AddressFields.Cc.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries));

			// Find recipient of this rule
			List<IEmailPerson> recipientsLeft = new List<IEmailPerson>(m_message.Recipients);

			// Group expansion runs only for the original-recipient sender, because only then is
			// the group address used as the reply's sender in CreateReplyAction.
			if (action.Sender is SenderDescOriginalRecipient)
			{
				// Find distribution groups ( = to this email's address fields what is not to recipient address)
				List<string> groups = groupsAdresses.Except(recipientsAdresses).ToList();

				// groups holds To/Cc entries that are not envelope recipient addresses, compared
				// case-sensitively, with duplicates removed by Except. Example: To "team@x;bob@x",
				// empty Cc and recipients bob@x and carol@x give groups = [team@x].
				foreach (string strGroup in groups)
				{
					if (!string.IsNullOrEmpty(strGroup))
					{
						// Resolve group by email address
						string strDistributionGroupDn = this.ResolveDistributionGroupAddress(strGroup);
						// An empty DN means no directory group has this address, so the entry is
						// skipped and its recipients still get personal replies below.
						if (!string.IsNullOrEmpty(strDistributionGroupDn))
						{
							// Find recipients from email envelope
							List<IEmailPerson> envelopeRecipientsDn = recipientsLeft.Where(x => m_context.GroupsCache.UserIsMemberOf(x.Address, strDistributionGroupDn)).ToList();
							// Matches are taken from recipientsLeft, so a recipient already
							// claimed by an earlier group cannot cause a second group reply.
							if (envelopeRecipientsDn.Count == 0)
							{
								m_trace.LogErrorMessage(string.Format("No of envelope recipient match to members of group {0}", strDistributionGroupDn));
							}
							else
							{
								// Generate actions for Distribution Group
								m_context.AgentLogFile.LogInfoMessage(string.Format("Creating auto reply action for distribution group {0}", strGroup));
								// One reply is made for the group address, and the matched
								// recipients are removed so the personal loop does not reply to
								// them again. Continuing the example, if carol@x is in team@x, one
								// reply is made for team@x and recipientsLeft shrinks to [bob@x].
								this.CreateReplyAction(action, listActionsWcf, strGroup);
								// And remove all matched recipients from recipient list
								recipientsLeft.RemoveAll(recipient => envelopeRecipientsDn.Contains(recipient));
							}
						}
					}
				}
			}

			// Every recipient not covered by a group reply gets its own reply, keyed by its SMTP
			// address.
			foreach (IEmailPerson recipient in recipientsLeft)
			{
				// A null entry stops processing, and the method returns null instead of the list,
				// so replies already created are not returned.
				if (recipient == null)
				{
					m_trace.LogErrorMessage("Action cannot be performed on null recipient.");
					return null;
				}

				// Each recipient must be added to the engine's licensed users container before a
				// reply is made for it. When adding fails the loop breaks, so this recipient and
				// all later ones get no reply while earlier ones keep theirs.
				if (!CSingletonT<CEngineState>.Instance.LicencedUsersContainer.AddUser(recipient.Address, m_context.AgentLogFile))
				{
					m_trace.LogErrorMessage(string.Format("Action cannot be performed. Adding {0} to licensed users failed.", recipient));
					break;
				}
				// Generate actions for ordinary users
				this.CreateReplyAction(action, listActionsWcf, recipient.Address.SmtpAddress);
			}

			return listActionsWcf;
		}

		/// <summary>
		/// Searches the engine's additional domains for a group whose mail attribute equals the
		/// address. Returns its distinguished name, or null when nothing matches.
		/// </summary>
		private string ResolveDistributionGroupAddress(string strGroupAddress)
		{
			string strResult = null;

			// The searcher is disposed when the lookup ends, whether or not a group was found.
			using (CDirectorySearcher directoryAccessor = new CDirectorySearcher(CSingletonT<CEngineState>.Instance.AdditionalDomains))
			{
				// The address is escaped before being placed in the filter, so characters such as
				// '*' or '(' are matched literally instead of changing the filter.
				string strFilter = string.Format("(&(objectClass=group)(mail={0}))", EscapeLdapFilterValue(strGroupAddress));

				m_context.AgentLogFile.LogInfoMessage(string.Format("Checking if original address {0} is address of Distribution Group", strGroupAddress));

				IEnumerable<CSearchResult> listResults =
					directoryAccessor.Proceed(strFilter,
												new EnumLdapPropertyNames[] { EnumLdapPropertyNames.distinguishedName,
																			  EnumLdapPropertyNames.mail });

				// If several groups share the address, only the first result is used.
				if ((listResults != null) && (listResults.Count() > 0))
				{
					CSearchResult groupCacheItem = listResults.ElementAt(0);
					strResult = groupCacheItem.GetPropertyValue<string>(EnumLdapPropertyNames.distinguishedName);
					string strmail = groupCacheItem.GetPropertyValue<string>(EnumLdapPropertyNames.mail);
					m_context.AgentLogFile.LogInfoMessage(string.Format("SMTP address {0} matches to distribution group {1}.", strGroupAddress, strmail));
					// The DN is registered with the groups cache here, before Proceed asks the
					// cache whether recipients are members of that DN.
					m_context.GroupsCache.RegisterGroupsByDnSync(new string[] { strResult });
				}
			}

			return strResult;
		}

		/// <summary>
		/// Replaces characters that have special meaning in an LDAP filter value with a backslash
		/// and two hex digits; every other character passes through. Each input character is
		/// handled once, so the backslash an escape adds is never escaped again. Example: "a*b(c)"
		/// becomes "a\2ab\28c\29".
		/// </summary>
		private static string EscapeLdapFilterValue(string strValue)
		{
			StringBuilder builder = new StringBuilder();
			foreach (char c in strValue)
			{
				switch (c)
				{
					case '\\': builder.Append(@"\5c"); break;
					case '*': builder.Append(@"\2a"); break;
					case '(': builder.Append(@"\28"); break;
					case ')': builder.Append(@"\29"); break;
					case '\0': builder.Append(@"\00"); break;
					default: builder.Append(c); break;
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Builds one MailActionAutoRespond for the given address and appends it to listActionWcf.
		/// The steps run in order, because attachments must be gathered before templates use them
		/// and the body must exist before the subject is logged.
		/// </summary>
		private void CreateReplyAction(ActionAutoRespond action, List<MailActionAutoRespond> listActionWcf, string strRecipientSmtpAddress)
		{
            ER.Engine.Common.MailActionAutoRespond actionWcf = new ER.Engine.Common.MailActionAutoRespond();

			// With the original-recipient sender, the passed address (a group or a recipient) is
			// both display name and address. Otherwise the rule's fixed sender is used.
			if (action.Sender is SenderDescOriginalRecipient)
			{
                actionWcf.Sender = new ER.Engine.Common.EmailSender(strRecipientSmtpAddress, strRecipientSmtpAddress);
			}
			else
			{
                actionWcf.Sender = new ER.Engine.Common.EmailSender(action.Sender.DisplayName, action.Sender.Address);
			}

			List<EmailRecipient> recipients = new List<EmailRecipient>();
			CServiceAutoresponderFrequencies frequenciesService = null;

			// The frequencies service is fetched only when the rule asks for loop protection. It
			// is still bypassed below when its SwitchedOn flag is off.
			if (action.Options.LoopProtection)
			{
				frequenciesService = m_context.Services.GetService<CServiceAutoresponderFrequencies>();
			}

			foreach (IRecipientDesc visDefRecipient in action.Recipients)
			{
                ER.Engine.Common.EmailRecipient recipient = null;

				// The original-sender choice resolves to the incoming message's sender SMTP
				// address, which is used as both display name and address.
				if (visDefRecipient is RecipientDescOriginalSender)
				{
					recipient = new ER.Engine.Common.EmailRecipient(m_message.Sender.Address.SmtpAddress, m_message.Sender.Address.SmtpAddress, visDefRecipient.Type);
				}
				else
				{
                    recipient = new ER.Engine.Common.EmailRecipient(visDefRecipient.DisplayName, visDefRecipient.Address, visDefRecipient.Type);
				}

				if (frequenciesService != null && frequenciesService.SwitchedOn)
				{
					CAutoresponderFrequencies recipientAutoresponderFrequenciesContainer = frequenciesService.GetFrequenciesContainer(action.ID, action.Options.MaxFrequency, action.Options.TimeFrequency, action.Options.TimeUnit);

					// The container is chosen by rule ID and the rule's frequency limits. A false
					// result from AddItem means this address has reached the limit, so it is left
					// out of this reply. The reply itself is still created, possibly with no
					// recipients.
					if (!recipientAutoresponderFrequenciesContainer.AddItem(recipient.Address))
					{
						m_trace.LogInfoMessage(string.Format("Auto reply cannot be performed because sending frequency for recipient '{0}' exceedes {1} emails per {2} {3}s.", recipient.Address, action.Options.MaxFrequency, action.Options.TimeFrequency, action.Options.TimeUnit.ToString()));
						continue;
					}
				}

				recipients.Add(recipient);
			}

			actionWcf.Recipients = recipients.ToArray();

			// An encrypted original cannot be quoted as text, so the option is switched to
			// attachment. The change is written into the rule action object itself, so it also
			// holds for the layout chosen below and for later replies built from the same action.
			if (action.OriginalMessageAction == EnumOriginalMessageAction.InsertAsTextInBody &&
				m_message.MessageType == EnumMessageType.Encrypted)
			{
				m_trace.LogInfoMessage(	"Original message is encrypted and cannot be inserted as text within the reply message body. Insert original message as attachment.");
				action.OriginalMessageAction = EnumOriginalMessageAction.InsertAsAttachment;			
			}

			actionWcf.InsertOriginalMessageAsAttachment = action.OriginalMessageAction == EnumOriginalMessageAction.InsertAsAttachment;

			List<ER.Engine.Common.EmailAttachmentAdded> attachments = new List<ER.Engine.Common.EmailAttachmentAdded>();

			// Add attachments
			try
			{
				// Failures are caught per file, so one bad path does not stop the others. The
				// outer catch covers errors outside those loops, such as listing the hot folder;
				// the reply is then built without the remaining attachments.
				switch (action.Attachments.FilesSource)
				{
					case EnumAttachmentFilesSource.sourceFixedFiles:
						{
							m_context.AgentLogFile.LogInfoMessage("Adding fixed-path attachments.", EnumC2LogFileLevel.Detailed);
							foreach (string strFilePath in action.Attachments.FixedPaths)
							{
								try
								{
									// A missing fixed file is logged and skipped, and the reply
									// goes on without it.
									if (!File.Exists(strFilePath))
									{
										m_trace.LogInfoMessage(string.Format("File {0} not exists. Attachment will not be added", strFilePath));
										continue;
									}
									attachments.Add(new ER.Engine.Common.EmailAttachmentAdded(strFilePath));
								}
								catch (Exception x)
								{
									m_trace.LogException(x, string.Format("File {0} attaching error", strFilePath));
								}
							}
							m_trace.LogInfoMessage("Finished adding attachments.");
						}
						break;

					case EnumAttachmentFilesSource.sourceHotFolder:
						{
							// Add attachments from hotfolder defined by path
							string strPath = action.Attachments.HotFolderPath;

							if (!string.IsNullOrEmpty(strPath))
							{
								m_context.AgentLogFile.LogInfoMessage(string.Format("Adding attachments from hotfolder '{0}'.", action.Attachments.HotFolderPath), EnumC2LogFileLevel.Detailed);
								
								if(!Directory.Exists(action.Attachments.HotFolderPath))
								{
									m_trace.LogInfoMessage(string.Format("Directory {0} not exists. Attachments will not be added", action.Attachments.HotFolderPath));
								}
								else
								{                                    
									// Directory.GetFiles without a search option returns only
									// files directly in the hot folder, not those in subfolders.
									string[] files = Directory.GetFiles(action.Attachments.HotFolderPath);
									foreach (string strFilePath in files)
									{
										try
										{
											attachments.Add(new ER.Engine.Common.EmailAttachmentAdded(strFilePath));
										}
										catch (Exception x)
										{
											m_trace.LogException(x, string.Format("File {0} attaching error", strFilePath));
										}
									}
									m_trace.LogInfoMessage("Finished adding attachments.");
								}
							}
						}
						break;
				}
			}
			catch (Exception x)
			{
				m_trace.LogException(x);
			}

			// Add 'data' attachements - images inserted in HTML email body
			if (action.Format == EnumMailFormat.HighlyFormatted && action.TemplateHtml != null)
			{
                // Images embedded in the HTML template are cloned and added as attachments. This
                // happens only for the highly formatted format with an HTML template present.
                CompositionImages images = CObjectCloner<CompositionImages>.ProceedWcf(action.TemplateHtml.Images);
				if (images != null)
				{
					foreach (CompositionImage image in images)
					{
						attachments.Add(new EmailAttachmentAdded(image));
					}
				}
			}

			// Evaluate action's parameters
			string strEvaluatedReply = string.Empty;
			// The directory properties of the reply's sender feed the placeholders of the
			// template, the composition and the subject. For the original-recipient case this
			// sender is the group or recipient address.
			ADPropertiesCollection senderADProps = m_context.UsersCache.FindUser(actionWcf.Sender.Address);

			// Evaluate body template (convert is possible)
			IAutorespondTemplateExecutor templateExecutor = this.GetAutorespondTemplateExecutor(action.Format);
			// A format other than HTML or plain text gets no template executor, so the evaluated
			// reply stays empty.
			if (templateExecutor != null)
			{
				m_trace.LogInfoMessage("Evaluating autorespond template");
				// The template is evaluated against the original message and gets the same
				// attachments list object, which is copied into the reply only after composition.
				CTemplateExecutorParams templateParams = new CTemplateExecutorParams(m_context, senderADProps, m_message, action, attachments);
				strEvaluatedReply = templateExecutor.Proceed(templateParams);
			}

			// convert email body (if needed)
			IMessageProperties convertedMessage = GetConvertedMessage(action.Format);
			// When the original is attached or ignored, its body is replaced by an empty one so
			// none of its text reaches the reply body.
			if (action.OriginalMessageAction == EnumOriginalMessageAction.InsertAsAttachment ||
				action.OriginalMessageAction == EnumOriginalMessageAction.Ignore)
			{
				// Empty original message
				convertedMessage = new CMessageEmptyBody(convertedMessage);
			}

			// The layout follows the original-message option, including a switch made above for
			// encrypted mail.
			CompositionLayoutsContainer compositionLayout = this.GetCompositionLayout(action.OriginalMessageAction);

			// The executor is chosen by the body format of the converted message, which matches
			// the rule format once conversion has run. With no matching executor, this step sets
			// no reply body.
			IAutorespondCompositionExecutor compositionExecutor = this.GetAutorespondCompositionExecutor(convertedMessage.Body.Format);
			if (compositionExecutor != null)
			{
				m_trace.LogInfoMessage("Evaluating autorespond composition");
				CCompositionExecutorParams compositionParams = new CCompositionExecutorParams(m_context, senderADProps, convertedMessage, action, actionWcf, strEvaluatedReply, compositionLayout);
				compositionExecutor.Proceed(compositionParams);
			}

			// Attachments are copied into the reply only now, so anything added to the list up to
			// this point is included.
			actionWcf.Attachments = attachments.ToArray();

			// Evaluate subject
			CParserPureText pureParser = new CParserPureText();
			CParserContext parserParams =
				new CParserContext(	senderADProps,
									m_context.UsersCache.PropertyNamesCollection,
									m_message,
									m_context.AgentLogFile,
									m_context.Services,
									action.TemplateSubject.Placeholders, m_context.OrganizationContext);
			
			pureParser.Proceed(action.TemplateSubject.Content, parserParams);		
			// The subject is parsed as plain text with the subject's placeholders, then trimmed of
			// newlines and spaces at both ends. A template ending in a line break therefore still
			// yields a single-line subject.
			actionWcf.Subject = pureParser.Result.Trim(new char[] { '\n', '\r', ' ' });

			m_trace.LogInfoMessage(string.Format("Auto reply from '{0}' with subject '{1}'", strRecipientSmtpAddress, actionWcf.Subject));

			listActionWcf.Add(actionWcf);
		}

		/// <summary>
		/// Reads the composition layout from the AutorespondCompositions folder under the
		/// application base directory. One file is for replies without the original text and
		/// another is for replies that quote it. The file is read anew on every call.
		/// </summary>
		private CompositionLayoutsContainer GetCompositionLayout(EnumOriginalMessageAction enumOriginalMessageAction)
		{
			string strCompositionLayoutPath = null;
			switch (enumOriginalMessageAction)
			{
				case EnumOriginalMessageAction.Ignore:
				case EnumOriginalMessageAction.InsertAsAttachment:
					{
						strCompositionLayoutPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"AutorespondCompositions\autorespond without original message.xml");
					}
					break;
				case EnumOriginalMessageAction.InsertAsTextInBody:
					{
						strCompositionLayoutPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"AutorespondCompositions\autorespond with original message.xml");
					}
					break;
			};

			// The XML must be in the DataContractSerializer form of CompositionLayoutsContainer.
			DataContractSerializer serializer = new DataContractSerializer(typeof(CompositionLayoutsContainer));
			using (XmlReader reader = XmlReader.Create(strCompositionLayoutPath))
			{
				return serializer.ReadObject(reader) as CompositionLayoutsContainer;
			}
		}

		/// <summary>
		/// Returns the message itself when its body already has the requested format. Otherwise it
		/// wraps the message with a body converted by CBodyConverter; for example, an HTML original
		/// with a plain-text rule yields a plain-text body.
		/// </summary>
		private IMessageProperties GetConvertedMessage(EnumMailFormat format)
		{
			if (m_message.Body.Format == format)
			{
				// HTML to HTML or Text to text
				return m_message;
			}
			else
			{
				// HTML to Text or Text to HTML;
				CBodyConverter converter = new CBodyConverter();
				IMessageBody convertedBody = converter.Proceed(m_message.Body, format);
				return new CMessageReplacedBody(m_message, convertedBody);
			}
		}

		/// <summary>
		/// Maps the rule format to its template executor, or null for any other format.
		/// </summary>
		private IAutorespondTemplateExecutor GetAutorespondTemplateExecutor(EnumMailFormat format)
		{
			switch (format)
			{
				case EnumMailFormat.HighlyFormatted:
					{
						return new CAutorespondTemplateExecutorHtml();
					}
				case EnumMailFormat.PlainText:
					{
						return new CAutorespondTemplateExecutorPureText();
					}
			}

			return null;
		}

		/// <summary>
		/// Maps a body format to its composition executor, or null for any other format.
		/// </summary>
		private IAutorespondCompositionExecutor GetAutorespondCompositionExecutor(EnumMailFormat format)
		{
			switch (format)
			{
				case EnumMailFormat.HighlyFormatted:
					{
						return new CAutorespondCompositonExecutorHtml();
					}
				case EnumMailFormat.PlainText:
					{
						return new CAutorespondCompositionExecutorPlainText();
					}
			}

			return null;
		}

		#region Types

		/// <summary>
		/// Turns the rule's reply template into text for CreateReplyAction.
		/// </summary>
		interface IAutorespondTemplateExecutor
		{
			string Proceed(CTemplateExecutorParams executorParams);
		}

		/// <summary>
		/// Merges the message body, the evaluated reply and the layout into the reply body, writing
		/// the result into ActionWcf.
		/// </summary>
		interface IAutorespondCompositionExecutor
		{
			void Proceed(CCompositionExecutorParams executorParams);
		}

		/// <summary>
		/// Inputs for template executors, set once in the constructor.
		/// </summary>
		class CTemplateExecutorParams
		{
			public CTemplateExecutorParams(
				IRulesProcessorContext context,
				ADPropertiesCollection senderAdProps,
				CMessage message,
				ActionAutoRespond action,
				List<EmailAttachmentAdded> attachments)
			{
				this.RulesProcessorContext = context;
				this.SenderADProps = senderAdProps;
				this.Message = message;
				this.RuleAction = action;
				this.Attachments = attachments;
			}

			public IRulesProcessorContext RulesProcessorContext { get; private set; }

			public ADPropertiesCollection SenderADProps { get; private set; }

			public CMessage Message { get; private set; }

			public ActionAutoRespond RuleAction { get; private set; }

			public List<EmailAttachmentAdded> Attachments { get; private set; }
		}

		/// <summary>
		/// Inputs for composition executors. Message is the possibly converted or emptied message,
		/// and AutorespondMessage is the text returned by the template executor.
		/// </summary>
		class CCompositionExecutorParams
		{
			public CCompositionExecutorParams(
				IRulesProcessorContext context,
				ADPropertiesCollection senderAdProps,
				IMessageProperties message,
				ActionAutoRespond action,
				MailActionAutoRespond actionWcf,
				string strAutorespondMessage,
                CompositionLayoutsContainer compositionLayout)
			{
				this.RulesProcessorContext = context;
				this.SenderADProps = senderAdProps;
				this.Message = message;
				this.RuleAciton = action;
				this.ActionWcf = actionWcf;
				this.AutorespondMessage = strAutorespondMessage;
				this.CompositionLayout = compositionLayout;
			}

			public IRulesProcessorContext RulesProcessorContext { get; private set; }

			public ADPropertiesCollection SenderADProps { get; private set; }

			public ActionAutoRespond RuleAciton { get; private set; }

			public IMessageProperties Message { get; private set; }

			public MailActionAutoRespond ActionWcf { get; private set; }

			public string AutorespondMessage { get; private set; }

            public CompositionLayoutsContainer CompositionLayout { get; set; }
		}

		/// <summary>
		/// Plain-text composition: the layout's PureText part is combined with the message body
		/// text, and placeholders in the combined text are filled by the replacer.
		/// </summary>
		class CAutorespondCompositionExecutorPlainText : IAutorespondCompositionExecutor
		{
			public void Proceed(CCompositionExecutorParams executorParams)
			{
				CParserContext parserParams =
					new CParserContext(	executorParams.SenderADProps,
										executorParams.RulesProcessorContext.UsersCache.PropertyNamesCollection,
										executorParams.Message,
										executorParams.RulesProcessorContext.AgentLogFile,
										executorParams.RulesProcessorContext.Services,
										executorParams.RuleAciton.TemplatePureText.Placeholders,
										executorParams.RulesProcessorContext.OrganizationContext);

				CMessageCompositionExecutorPureText executor =
					new CMessageCompositionExecutorPureText(executorParams.Message.Body.Text, executorParams.CompositionLayout.PureText, executorParams.RulesProcessorContext.AgentLogFile);

				// The replacer parses the composition with the layout's placeholders. Its custom
				// calculator, built from the rule template's parser context and the evaluated
				// reply, supplies the values specific to auto-replies.
				executor.PlaceholdersReplacer = (string composition) =>
					{
						CParserPureText replacementParser = new CParserPureText();
						IPlaceholderValueCalculator calculator = new CPlaceholderValueCalculatorAutoRespond(parserParams, executorParams.AutorespondMessage);
						replacementParser.CustomPlaceholdersCalculator = calculator;
						replacementParser.Proceed(composition,
												  new CParserContext(	executorParams.SenderADProps,
																		executorParams.RulesProcessorContext.UsersCache.PropertyNamesCollection,
																		executorParams.Message,
																		executorParams.RulesProcessorContext.AgentLogFile,
																		executorParams.RulesProcessorContext.Services,
																		executorParams.CompositionLayout.PureText.Placeholders,
																		executorParams.RulesProcessorContext.OrganizationContext));

						return replacementParser.Result;
					};

				// Proceed final evaluation
				CMessageCompositionExecutorResultBody compositionResult = executor.Proceed();
				string strFinalComposition = compositionResult.Text;
                
                // The result becomes a plain-text Unicode body on the reply.
                executorParams.ActionWcf.Body = new EmailBody(strFinalComposition, EnumMailFormat.PlainText, Encoding.Unicode);
			}
		}

		/// <summary>
		/// HTML counterpart of the plain-text composition, using the layout's Html part and the
		/// rule's HTML template placeholders.
		/// </summary>
		class CAutorespondCompositonExecutorHtml : IAutorespondCompositionExecutor
		{
			public void Proceed(CCompositionExecutorParams executorParams)
			{
				CParserContext parserParams =
					new CParserContext(	executorParams.SenderADProps,
										executorParams.RulesProcessorContext.UsersCache.PropertyNamesCollection,
										executorParams.Message,
										executorParams.RulesProcessorContext.AgentLogFile,
										executorParams.RulesProcessorContext.Services,
										executorParams.RuleAciton.TemplateHtml.Placeholders,
										executorParams.RulesProcessorContext.OrganizationContext);

				CMessageCompositionExecutorHtml executor =
					new CMessageCompositionExecutorHtml(executorParams.Message.Body.Text, executorParams.CompositionLayout.Html, executorParams.RulesProcessorContext.AgentLogFile);

                executor.PlaceholdersReplacer = (string composition) =>
                    {
                        IPlaceholderValueCalculator calculator = new CPlaceholderValueCalculatorAutoRespond(parserParams, executorParams.AutorespondMessage);

                        // The parser runs in message composition mode with the layout's own
                        // images.
                        CParserHtml replacementParser = new CParserHtml(CParserHtml.ParserWorkingMode.MessageComposition, executorParams.CompositionLayout.Html.Images);
                        replacementParser.CustomPlaceholdersCalculator = calculator;

                        replacementParser.Proceed(composition, new CParserContext(executorParams.SenderADProps, executorParams.RulesProcessorContext.UsersCache.PropertyNamesCollection, executorParams.Message, executorParams.RulesProcessorContext.AgentLogFile, executorParams.RulesProcessorContext.Services, executorParams.CompositionLayout.Html.Placeholders, executorParams.RulesProcessorContext.OrganizationContext));
                        return replacementParser.Result;
                    };

				// Proceed final evaluation
				CMessageCompositionExecutorResultBody compositionResult = executor.Proceed();
				string strFinalComposition = compositionResult.Text;
                // The result becomes a highly formatted Unicode body on the reply.
                executorParams.ActionWcf.Body = new EmailBody(strFinalComposition, EnumMailFormat.HighlyFormatted, Encoding.Unicode);
			}
		}

		/// <summary>
		/// Parses the plain-text template content with its own placeholders against the original
		/// message and returns the result.
		/// </summary>
		class CAutorespondTemplateExecutorPureText : IAutorespondTemplateExecutor
		{
			public string Proceed(CTemplateExecutorParams executorParams)
			{
				CParserPureText pureParser = new CParserPureText();
				pureParser.Proceed(executorParams.RuleAction.TemplatePureText.Content,
									new CParserContext(	executorParams.SenderADProps,
														executorParams.RulesProcessorContext.UsersCache.PropertyNamesCollection,
														executorParams.Message,
														executorParams.RulesProcessorContext.AgentLogFile,
														executorParams.RulesProcessorContext.Services,
														executorParams.RuleAction.TemplatePureText.Placeholders,
														executorParams.RulesProcessorContext.OrganizationContext));

				return pureParser.Result;
			}
		}

		class CAutorespondTemplateExecutorHtml : IAutorespondTemplateExecutor
		{
			public string Proceed(CTemplateExecutorParams executorParams)
			{
				CParserContext parserParams =
					new CParserContext(	executorParams.SenderADProps,
										executorParams.RulesProcessorContext.UsersCache.PropertyNamesCollection,
										executorParams.Message,
										executorParams.RulesProcessorContext.AgentLogFile,
										executorParams.RulesProcessorContext.Services,
										executorParams.RuleAction.TemplateHtml.Placeholders,
										executorParams.RulesProcessorContext.OrganizationContext);

				// The template's HTML content is parsed in Html mode with the template's images,
				// the same images CreateReplyAction adds as attachments.
				CParserHtml bodyParser = new CParserHtml(CParserHtml.ParserWorkingMode.Html, executorParams.RuleAction.TemplateHtml.Images);
				bodyParser.Proceed(executorParams.RuleAction.TemplateHtml.Content, parserParams);

                return bodyParser.Result;
			}
		}


		#endregion

		/// <summary>
		/// These fields are set once by the constructor and used by every step; the class keeps no
		/// other state between calls.
		/// </summary>
		private CRulesProcessorContext m_context;
		private CTraceItemAction m_trace;
		private CMessage m_message;
	}
}
