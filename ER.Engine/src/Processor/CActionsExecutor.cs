/*
 * Runs the actions of matched rules against one message. The public Proceed stores the message,
 * the trace collection and the response in fields, then passes the action to a multimethod
 * container, which calls the private Proceed overload registered for the action's runtime type.
 * Most overloads add their own trace item and register the sender as a licensed user before doing
 * any work. They then either append MailAction objects to the response or also rewrite the
 * in-memory message, so actions that run later in the same pass see the change. The overloads read
 * whatever the most recent public call stored, so the public Proceed is the only entry point.
 * Action types with no registered overload produce an "Unsupported action" trace entry instead of
 * an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using C2Common.Multimethods;
using C2Common.LogFile;
using C2Common.Patterns;
using Common.Trace;
using ER.Engine.Common;
using ER.Engine.MessageModel;
using ER.Engine.Processor.Text;
using ER.Shared.RulesProcessor;
using ER.Shared.RulesProcessor.Cache;
using ER.Shared.Settings;
using ER.Shared.RulesProcessor.Parser;
using ER.Shared.RulesProcessor.Stationery;
using ER.Engine.Processor.Services;
using ER.Shared.Settings.Disclaimers;
using ER.Shared.Settings.Actions;
using EmailAttachmentAdded = ER.Engine.Common.EmailAttachmentAdded;
using EnumMailFormat = global::Common.EnumMailFormat;
using ER.Shared.MessageComposition.Processor;
using ER.Shared.Text.Rsf;
using Settings.Actions;
using Common;
using Settings;
using Settings.Actions.RemoveAttachments;

namespace ER.Engine.Processor
{
    partial class CActionsExecutor
    {
        /// <summary>
        /// Per-executor context passed to every overload: agent log file, users cache, services,
        /// and organization context.
        /// </summary>
        CRulesProcessorContext m_context;
        /// <summary>
        /// Message being processed. It is replaced on each public Proceed call and read by every
        /// overload.
        /// </summary>
        CMessage m_message;
        /// <summary>
        /// Trace collection for the current call. Each overload appends exactly one
        /// CTraceItemAction to it and records its outcome there.
        /// </summary>
        CTraceItemActionCollection m_trace;
        /// <summary>
        /// Dispatcher that maps each registered action type to the Proceed overload taking that
        /// type. It is filled once, in the constructor.
        /// </summary>
        C2Common.Multimethods.CMethodsContainer<ER.Shared.Settings.IRuleActionDesc> m_methods;
        bool m_bMarkerInsertingActionPerformed;
        /// <summary>
        /// Response for the current call. Overloads append MailAction entries to its Actions list,
        /// and some first remove earlier entries of the same kind.
        /// </summary>
        MailProcessingResponse m_response;

        /// <summary>
        /// Registers every action with the dispatcher. Each CMethodPtr binds one concrete action
        /// type to the Proceed overload that accepts it.
        /// </summary>
        public CActionsExecutor(CRulesProcessorContext context)
        {
            // The container must exist before the registrations below call Add on it.
            m_methods = new CMethodsContainer<IRuleActionDesc>();
            m_context = context;
            m_methods.Add(new CMethodPtr<ActionApplyMessageComposition, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionApplyFullComposition, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionApplyInsertDisclaimer, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionApplyInsertSignature, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionCompressAttachments, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionRemoveAttachments, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionAddAttachment, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionAddRecipients, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionModifySubject, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionAutoRespond, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionBlockMessage, IRuleActionDesc>(Proceed));
            // The type is fully qualified here and in the matching overload, so both bind to the
            // ER.Shared.Settings.Actions type and not to a same-named type from the other imported
            // Settings namespaces.
            m_methods.Add(new CMethodPtr<ER.Shared.Settings.Actions.ActionForceEmailFormat, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionSenderAddressRewrite2, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionForwardMessage2, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionRemoveStationery, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionRemoveKeyword, IRuleActionDesc>(Proceed));
            m_methods.Add(new CMethodPtr<ActionRemoveContent, IRuleActionDesc>(Proceed));
        }

        public bool MarkerInsertingActionPerformed
        {
            get
            {
                return m_bMarkerInsertingActionPerformed;
            }
        }

        public void Proceed( IRuleActionDesc action
                           , CMessage message
                           , CTraceItemActionCollection trace
                           , MailProcessingResponse response
                           )
        {
            // All three fields are assigned before dispatch because the typed overloads take only
            // the action and read everything else from these fields.
            m_message = message;
            m_trace = trace;
            m_response = response;
            // Invoke returns false when no registered method accepts the action's runtime type.
            // That case is recorded on the caller's trace using the action's display name.
            if (!m_methods.Invoke(action))
            {
                m_trace.Add(new CTraceItemAction(string.Format("Unsupported action: {0}", action.DisplayName)));
            }
        }

        void Proceed(ActionCompressAttachments action)
        {
            CTraceItemAction trace = new CTraceItemAction("Compress attachments");
            m_trace.Add(trace);
            
            // Licence gate used by most overloads: the sender is added to the engine-wide licensed
            // users container. If that fails, the error goes on the trace and the method returns
            // before touching the response, leaving the trace not marked as succeeded.
            if (!CSingletonT<CEngineState>.Instance.LicencedUsersContainer.AddUser(m_message.Sender.Address, m_context.AgentLogFile))
            {
                trace.LogErrorMessage(String.Format("Action cannot be performed. Adding {0} to licensed users failed.", m_message.Sender.Address));
                return;
            }

            // The threshold is logged once per action, before the per-attachment checks.
            m_context.AgentLogFile.LogInfoMessage(String.Format("Attachment size treshold: {0}.", action.CompressionTreshold), EnumC2LogFileLevel.Detailed);

            CCompressedFilesExtensions compressedFilesExtensions = new CCompressedFilesExtensions();
            List<EmailAttachment> lstAttachmentsToBeCompressed = new List<EmailAttachment>();

            // This local collection is not used further; processed attachments are recorded on
            // m_message.ProcessedAttachments instead.
            CProcessedAttachmentsCollection attachmentsDone = new CProcessedAttachmentsCollection();
            foreach (EmailAttachment emlAttachment in m_message.Attachments)
            {
                String strFileName = emlAttachment.FileName;
                trace.LogInfoMessage(String.Format("Checking attachment {0}.", strFileName), EnumC2LogFileLevel.Detailed);

                Int64 nSize = emlAttachment.Size;
                // The threshold is inclusive. With a threshold of 1000, a 999-byte attachment is
                // skipped and a 1000-byte one moves on to the extension checks.
                if (nSize < action.CompressionTreshold)
                {
                    trace.LogInfoMessage(String.Format("Attachment size too small {0}.", nSize), EnumC2LogFileLevel.Detailed);
                    continue;
                }

                // GetExtension keeps the leading dot, and Trim strips dots and spaces. For example
                // "report.ZIP " gives ".ZIP " and then "ZIP". A name without a dot yields an empty
                // string and is skipped below.
                String strExtension = System.IO.Path.GetExtension(strFileName).Trim('.', ' ');
                if (String.IsNullOrEmpty(strExtension))
                {
                    trace.LogInfoMessage("Attachment has no extension.", EnumC2LogFileLevel.Detailed);
                    continue;
                }

                // The lowercased extension is compared by exact string equality, so an exception
                // entry only matches when it is stored lowercase and without a dot.
                if (action.Exceptions.FirstOrDefault(@extension => @extension == strExtension.ToLower()) != null)
                {
                    trace.LogInfoMessage("Attachment is on exceptions list.", EnumC2LogFileLevel.Detailed);
                    continue;
                }
                
                // Extensions of formats that are already compressed are skipped, also compared in
                // lowercase.
                if (compressedFilesExtensions.HasItem(strExtension.ToLower()))
                {
                    trace.LogInfoMessage("Attachment is already compressed.", EnumC2LogFileLevel.Detailed);
                    continue;
                }

                trace.LogInfoMessage("Attachment classified for compression.", EnumC2LogFileLevel.Detailed);
                lstAttachmentsToBeCompressed.Add(emlAttachment);
                // The attachment is recorded as processed with the Compress action when it is
                // classified, before the response action is built.
                m_message.ProcessedAttachments.Add(new CProcessedAttachment(emlAttachment.FileName, EnumAttachmentAction.Compress));
            }

            // When nothing qualifies, no response action is added and the trace stays unsucceeded,
            // although nothing went wrong.
            if (lstAttachmentsToBeCompressed.Count == 0)
            {
                m_context.AgentLogFile.LogInfoMessage("No attachments to compress.", EnumC2LogFileLevel.Detailed);
                trace.LogInfoMessage("No attachments to compress.");
                return;
            }

            // One response action carries every selected attachment. For example, three
            // attachments over the threshold produce a single MailActionCompressAttachments
            // holding all three.
            m_response.Actions.Add(new MailActionCompressAttachments(lstAttachmentsToBeCompressed));
            trace.Succeeded = true;
        }

        void Proceed(ActionRemoveAttachments action)
        {
            var trace = new CTraceItemAction("Remove attachments");
            m_trace.Add(trace);

            if (!CSingletonT<CEngineState>.Instance.LicencedUsersContainer.AddUser(m_message.Sender.Address, m_context.AgentLogFile))
            {
                trace.LogErrorMessage(String.Format("Action cannot be performed. Adding {0} to licensed users failed.", m_message.Sender.Address));
                return;
            }

            // The helper receives the response and the trace so it can add its own actions and log
            // entries. This method sets no success flag itself.
            var actionExecutor = new CActionExecutorRemoveAttachments(m_context, m_message, trace);
            actionExecutor.Proceed(action, m_response, trace);
        }

        private void Proceed(ActionAddAttachment action)
        {
            CTraceItemAction trace = new CTraceItemAction("Add attachments");
            m_trace.Add(trace);
            
            if (!CSingletonT<CEngineState>.Instance.LicencedUsersContainer.AddUser(m_message.Sender.Address, m_context.AgentLogFile))
            {
                trace.LogErrorMessage(String.Format("Action cannot be performed. Adding {0} to licensed users failed.", m_message.Sender.Address));
                return;
            }

            List<EmailAttachmentAdded> lstAttachmentsToBeAdded = new List<EmailAttachmentAdded>();

            // Only the two listed sources add files. Any other FilesSource value leaves the list
            // empty, and the error branch below runs.
            switch (action.FilesSource)
            {
                case global::Settings.EnumAttachmentFilesSource.sourceFixedFiles:
                    trace.LogInfoMessage("Adding fixed-path attachments.");
                    foreach ( var strPath in action.FixedPaths)
                    {
                        m_context.AgentLogFile.LogInfoMessage(String.Format("Adding attachment: '{0}'", strPath), EnumC2LogFileLevel.Detailed);
                        // Fixed paths are passed on as configured; their existence is not checked
                        // here.
                        lstAttachmentsToBeAdded.Add(new EmailAttachmentAdded(strPath));
                    }
                    m_context.AgentLogFile.LogInfoMessage("Finished adding attachments.", EnumC2LogFileLevel.Detailed);
                    break;
                case global::Settings.EnumAttachmentFilesSource.sourceHotFolder:
                    trace.LogInfoMessageV("Adding attachments from hotfolder '{0}'.", action.HotFolderPath);
                    // Directory.GetFiles lists only files directly in the folder, not subfolders,
                    // and throws if the folder does not exist. That exception is not caught in
                    // this method.
                    String[] attachmentPaths = System.IO.Directory.GetFiles(action.HotFolderPath);
                    foreach (string strPath in attachmentPaths)
                    {
                        m_context.AgentLogFile.LogInfoMessage(String.Format("Adding attachment: '{0}'", strPath), EnumC2LogFileLevel.Detailed);
                        lstAttachmentsToBeAdded.Add(new EmailAttachmentAdded(strPath));
                    }
                    m_context.AgentLogFile.LogInfoMessage("Finished adding attachments.", EnumC2LogFileLevel.Detailed);
                    break;
            }

            // Every collected path goes into a single add-attachments response action. An empty
            // list logs an error, whichever source was used.
            if (lstAttachmentsToBeAdded.Count > 0)
            {
                m_response.Actions.Add(new MailActionAddAttachments(lstAttachmentsToBeAdded));
                trace.Succeeded = true;
            }
            else
            {
                trace.LogErrorMessage("No attachments found in folder");
            }
        }

        private void Proceed(ActionApplyMessageComposition action)
        {
            CTraceItemAction trace = new CTraceItemAction("Apply message composition");
            m_trace.Add(trace);
            
            if (!CSingletonT<CEngineState>.Instance.LicencedUsersContainer.AddUser(m_message.Sender.Address, m_context.AgentLogFile))
            {
                trace.LogErrorMessage(String.Format("Action cannot be performed. Adding {0} to licensed users failed.", m_message.Sender.Address));
                return;
            }

            // The body must exist before its Format and BodyEx are read for the format switch
            // below.
            m_message.MakeSureBodyContentExists();
            
            // The sender's directory properties feed the placeholder parsers inside the replacer
            // callbacks below.
            ADPropertiesCollection userData = m_context.UsersCache.FindUser(m_message.Sender.Address);

            CMessageCompositionExecutorResultBody result = null;
            switch (m_message.Body.Format)
            {
            case EnumMailFormat.HighlyFormatted:
                {
                    trace.LogInfoMessage("Applying composition in HTML format.");
                    // The composition works on a clone of the layout's image list, so changes made
                    // while parsing stay with this message. A null clone is replaced by an empty
                    // list.
                    var compositionImages = C2Common.CObjectCloner<CompositionImages>.ProceedWcf(action.CompositionLayout.Html.Images);
                    if (compositionImages == null)
                    {
                        compositionImages = new CompositionImages();
                    }
                        
                    CMessageCompositionExecutorHtml executor = new CMessageCompositionExecutorHtml(m_message.BodyEx.Text, action.CompositionLayout.Html, m_context.AgentLogFile);
                    // The executor calls back with the HTML to fill in. Each call builds a fresh
                    // HTML parser in placeholder-filtering mode that shares the cloned image list,
                    // plus a context holding the sender data and the layout's placeholders.
                    executor.PlaceholdersReplacer = strHtml => {
                        var parser = new CParserHtml(ER.Shared.RulesProcessor.Parser.CParserHtml.ParserWorkingMode.FilteringPlaceholders, compositionImages);
                        var parserContext = new CParserContext(userData, m_context.UsersCache.PropertyNamesCollection, m_message, m_context.AgentLogFile, m_context.Services,
                                                               action.CompositionLayout.Html.Placeholders, m_context.OrganizationContext);
                        parser.Proceed(strHtml, parserContext);
                        return parser.Result;
                    };
                    // The executor asks this callback where the composition goes. The answer is
                    // the position the reply separator service finds in the given HTML.
                    executor.PositionFinder = strHtml => {
                        var replySeparatorFinder = m_context.Services.GetService<CServiceReplySeparatorFinder>();
                        var findResult = replySeparatorFinder.Proceed(strHtml, EnumMailFormat.HighlyFormatted, m_context.AgentLogFile);
                        return findResult.Position;
                    };
                    result = executor.Proceed();

                    // Every image left in the cloned list after composition is sent as an
                    // attachment to add, in one response action.
                    if (compositionImages != null && compositionImages.Count() > 0)
                    {
                        var actionAddAttachments = new MailActionAddAttachments(compositionImages.Select(x => new EmailAttachmentAdded(x)));
                        m_response.Actions.Add(actionAddAttachments);
                    }
                }
                break;
            case EnumMailFormat.PlainText:
                trace.LogInfoMessage("Applying composition in Plain Text format.");
                // The plain-text path works the same way as HTML, but uses the text parser and the
                // PureText layout, and has no image handling.
                CMessageCompositionExecutorPureText executorPureText = new CMessageCompositionExecutorPureText(m_message.BodyEx.Text, action.CompositionLayout.PureText, m_context.AgentLogFile);
                executorPureText.PlaceholdersReplacer = strText => {
                    var parser = new CParserPureText();
                    var parserContext = new CParserContext(userData, m_context.UsersCache.PropertyNamesCollection, m_message, m_context.AgentLogFile, m_context.Services,
                                                           action.CompositionLayout.PureText.Placeholders, m_context.OrganizationContext);
                    parser.Proceed(strText, parserContext);
                    return parser.Result;
                };
                executorPureText.PositionFinder = strText =>
                {
                    var replySeparatorFinder = m_context.Services.GetService<CServiceReplySeparatorFinder>();
                    var findResult = replySeparatorFinder.Proceed(strText, EnumMailFormat.PlainText, m_context.AgentLogFile);
                    return findResult.Position;
                };
                result = executorPureText.Proceed();
                break;
            case EnumMailFormat.RichText:
                trace.LogInfoMessage("Applying composition in RTF format.");
                // The RTF executor is given the body's Payload rather than its Text. Placeholders
                // are resolved with the RTF parser against the Rtf layout.
                CMessageCompositionExecutorRtf executorRtf = new CMessageCompositionExecutorRtf(m_message.BodyEx.Payload, action.CompositionLayout.Rtf, m_context.AgentLogFile);
                executorRtf.PlaceholdersReplacer = strRtf => {
                    var parser = new CParserRtf();
                    var parserContext = new CParserContext(userData, m_context.UsersCache.PropertyNamesCollection, m_message, m_context.AgentLogFile, m_context.Services,
                                                               action.CompositionLayout.Rtf.Placeholders, m_context.OrganizationContext);
                    parser.Proceed(strRtf, parserContext);
                    return parser.Result;
                };
                executorRtf.PositionFinder = strRtf =>
                {
                    var replySeparatorFinder = m_context.Services.GetService<CServiceReplySeparatorFinder>();
                    var findResult = replySeparatorFinder.Proceed(strRtf, EnumMailFormat.RichText, m_context.AgentLogFile);
                    return findResult.Position;
                };
                result = executorRtf.Proceed();
                break;
            }

                
            // A null result means either the body format matched none of the three cases or the
            // executor produced nothing. In both cases neither the message nor the response
            // changes.
            if (result == null)
            {
                trace.LogInfoMessage("Action cannot be performed. Composition was not applied");
                return;
            }

            // The composed body is converted back to the encoding of the original body before it
            // is used.
            result.ChangeEncoding(m_message.Body.EncodingFormat);

            MailActionSetBody actionSetBody = new MailActionSetBody(new EmailBody(result.Payload, result.Format, result.EncodingFormat));
            // The in-memory body is replaced so that later actions in this pass work on the
            // composed text.
            m_message.BodyEx = new CBody(result.Payload, result.Format, result.EncodingFormat);
            // Earlier set-body actions are dropped first, so the response carries only this
            // composed body.
            m_response.Actions.RemoveAll(x => x is MailActionSetBody);
            m_response.Actions.Add(actionSetBody);
            trace.Succeeded = true;
        }

        private void Proceed(ActionAddRecipients action)
        {
            CTraceItemAction trace = new CTraceItemAction("Add recipients");
            m_trace.Add(trace);

            if (!CSingletonT<CEngineState>.Instance.LicencedUsersContainer.AddUser(m_message.Sender.Address, m_context.AgentLogFile))
            {
                trace.LogErrorMessage(String.Format("Action cannot be performed. Adding {0} to licensed users failed.", m_message.Sender.Address));
                return;
            }

            trace.LogInfoMessageV("Adding recipients: {0}", action.Recipients.ToString());
            // The configured recipients are passed on unchanged in a single expand-recipients
            // action.
            m_response.Actions.Add(new MailActionExpandRecipients(action.Recipients));
            trace.Succeeded = true;
        }

        private void Proceed(ActionModifySubject action)
        {
            CTraceItemAction trace = new CTraceItemAction("Modify subject");
            m_trace.Add(trace);


            // The sender's directory data is looked up before the licence check, for the subject
            // template.
            ADPropertiesCollection userData = m_context.UsersCache.FindUser(m_message.Sender.Address);

            if (!CSingletonT<CEngineState>.Instance.LicencedUsersContainer.AddUser(m_message.Sender.Address, m_context.AgentLogFile))
            {
                trace.LogErrorMessage(String.Format("Action cannot be performed. Adding {0} to licensed users failed.", m_message.Sender.Address));
                return;
            }

            CParserPureText parser = new CParserPureText();
            CParserContext parserContext = new CParserContext(userData, m_context.UsersCache.PropertyNamesCollection, m_message, m_context.AgentLogFile, 
                                                              m_context.Services, action.Template.Placeholders, m_context.OrganizationContext);
            // The template is resolved as plain text, using the sender's data and the template's
            // own placeholders.
            parser.Proceed(action.Template.Content, parserContext);

            // Newlines, carriage returns and spaces are trimmed from both ends only. For example
            // "\r\n[EXT] Hello \n" becomes "[EXT] Hello", while inner line breaks stay.
            String strSubject = parser.Result.Trim('\n', '\r', ' ');
            // The in-memory subject is updated so that later actions in this pass see the new
            // subject.
            m_message.Subject = strSubject;

            // Any earlier set-subject action is removed, so the response keeps just one, holding
            // this subject.
            m_response.Actions.RemoveAll(x => x is MailActionSetSubject);
            m_response.Actions.Add(new MailActionSetSubject(strSubject));

            trace.LogInfoMessageV("New subject: '{0}'", strSubject);
            trace.Succeeded = true;
        }

        private void Proceed(ActionAutoRespond action)
        {
            CTraceItemAction trace = new CTraceItemAction("Auto respond");
            m_trace.Add(trace);

            // A message with no recipients throws here. The exception is not caught in this class,
            // so it reaches the caller of the public Proceed. This overload has no licence check.
            if (m_message.Recipients.Count <= 0)
            {
                throw new Exception("Message has no recipients");
            }

            var actionExecutor = new CActionExecutorAutorespond(m_context, m_message, trace);
            // The helper returns one auto-respond action per reply to send.
            List<MailActionAutoRespond> autoRespondActions = actionExecutor.Proceed(action);
            foreach ( var autoRespondAction in autoRespondActions)
            {
                // A null entry ends the method at once. Entries after it are not added, and the
                // trace is not marked succeeded.
                if (autoRespondAction == null)
                {
                    return;
                }

                m_response.Actions.Add(autoRespondAction);
            }

            trace.Succeeded = true;
        }

        private void Proceed(ActionBlockMessage action)
        {
            CTraceItemAction trace = new CTraceItemAction("Block message");
            m_trace.Add(trace);

            if (!CSingletonT<CEngineState>.Instance.LicencedUsersContainer.AddUser(m_message.Sender.Address, m_context.AgentLogFile))
            {
                trace.LogErrorMessage(String.Format("Action cannot be performed. Adding {0} to licensed users failed.", m_message.Sender.Address));
                return;
            }

            // Blocking only adds the block action. The message itself is left unchanged here.
            m_response.Actions.Add(new MailActionBlock());
            trace.LogInfoMessage("Message was blocked");
            trace.Succeeded = true;
        }

        private void Proceed(ER.Shared.Settings.Actions.ActionForceEmailFormat action)
        {
            CTraceItemAction trace = new CTraceItemAction("Mail format change");
            m_trace.Add(trace);

            if (!CSingletonT<CEngineState>.Instance.LicencedUsersContainer.AddUser(m_message.Sender.Address, m_context.AgentLogFile))
            {
                trace.LogErrorMessage(String.Format("Action cannot be performed. Adding {0} to licensed users failed.", m_message.Sender.Address));
                return;
            }

            // Outcomes by case: HTML to plain text converts; HTML to HTML or RTF only logs. Plain
            // text to HTML converts and then encodes entities; plain text to plain text or RTF
            // only logs. Any RTF body only logs.
            switch (m_message.Body.Format)
            {
                case EnumMailFormat.HighlyFormatted:
                    {
                        if (action.TargetFormat == EnumMailFormat.HighlyFormatted)
                        {
                            m_context.AgentLogFile.LogInfoMessage("Mail is already in html format.", EnumC2LogFileLevel.Detailed);
                        }
                        else if (action.TargetFormat == EnumMailFormat.RichText)
                        {
                            m_context.AgentLogFile.LogInfoMessage("Conversion to rtf is not supported.", EnumC2LogFileLevel.Detailed);
                        }
                        else
                        {
                            CMailFormatConverter converter = new CMailFormatConverter();
                            // The converted body replaces the in-memory one, and the response gets
                            // a change-format action rather than a set-body action. Earlier
                            // set-body actions are left in place.
                            CBody body = converter.ConvertFromHtmlToTxt(m_message.BodyEx);
                            m_message.BodyEx = body;
                            m_response.Actions.Add(new MailActionChangeBodyFormat(new EmailBody(body.Payload, body.Format, body.EncodingFormat)));
                            trace.LogInfoMessageV("Changed from HTML to {0}", action.TargetFormat.ToString());
                        }
                    }
                    break;
                case EnumMailFormat.PlainText:
                    {
                        if (action.TargetFormat == EnumMailFormat.PlainText)
                        {
                            m_context.AgentLogFile.LogInfoMessage("Mail is already in pure text format.", EnumC2LogFileLevel.Detailed);
                        }
                        else if (action.TargetFormat == EnumMailFormat.RichText)
                        {
                            m_context.AgentLogFile.LogInfoMessage("Conversion to rtf is not supported.", EnumC2LogFileLevel.Detailed);
                        }
                        else
                        {
                            CMailFormatConverter converter = new CMailFormatConverter();
                            // The target HTML font from the action is applied while plain text is
                            // wrapped as HTML.
                            CBody body = converter.ConvertFromTxtToHtml(m_message.BodyEx, action.TargetHtmlFont);

                            CHtmlBodyEntitiesEncoder encoder = new CHtmlBodyEntitiesEncoder();
                            // Entity encoding runs on the converted HTML body before it is stored
                            // and sent.
                            body = encoder.Proceed(body);

                            m_message.BodyEx = body;
                            m_response.Actions.Add(new MailActionChangeBodyFormat(new EmailBody(body.Payload, body.Format, body.EncodingFormat)));
                            trace.LogInfoMessageV("Changed from PureText to {0}", action.TargetFormat.ToString());
                        }
                    }
                    break;
                case EnumMailFormat.RichText:
                    {
                        trace.LogInfoMessage("Conversion from RTF is not supported.", EnumC2LogFileLevel.Detailed);
                    }
                    break;
            }

            // The trace is marked succeeded in every branch past the licence check, including
            // those that only logged that no conversion was done.
            trace.Succeeded = true;
        }

        private void Proceed(ActionSenderAddressRewrite2 action)
        {
            CTraceItemAction trace = new CTraceItemAction("Rewrite sender address");
            m_trace.Add(trace);

            // No licence registration is made in this overload. The helper builds the response
            // action from the action and the message, and a null return adds nothing to the
            // response.
            var actionExecutor = new ActionExecutorSenderAddressRewrite(m_context, m_message, trace);
            var responseAction = actionExecutor.Proceed(action);
            if ( responseAction != null)
            {
                m_response.Actions.Add(responseAction);
            }
        }

        private void Proceed(ActionForwardMessage2 action)
        {
            CTraceItemAction trace = new CTraceItemAction("Forward message");
            m_trace.Add(trace);

            if (!CSingletonT<CEngineState>.Instance.LicencedUsersContainer.AddUser(m_message.Sender.Address, m_context.AgentLogFile))
            {
                trace.LogErrorMessage(String.Format("Action cannot be performed. Adding {0} to licensed users failed.", m_message.Sender.Address));
                return;
            }

            // The sender's directory data is used only for the forward subject template.
            // Recipient-dependent addresses use each recipient's own data further down.
            ADPropertiesCollection userData = m_context.UsersCache.FindUser(m_message.Sender.Address);

            CParserPureText parser = new CParserPureText();
            CParserContext parserContext = new CParserContext(userData, m_context.UsersCache.PropertyNamesCollection, m_message, m_context.AgentLogFile, 
                                                              m_context.Services, action.SubjectTemplate.Placeholders, m_context.OrganizationContext);
            parser.Proceed(action.SubjectTemplate.Content, parserContext);

            String strSubject = parser.Result.Trim('\n', '\r', ' ');

            trace.LogInfoMessageV("Forwarding message to '{0}'", action.Addresses.ToString());
            MailActionForward actionForward = new MailActionForward();
            actionForward.Subject = strSubject; 
            List<EmailRecipient> listRecipients = new List<EmailRecipient>();

            // Empty addresses are skipped. An address without '{' is used literally. An address
            // containing '{' is treated as a template and resolved once per original recipient.
            foreach (var strAddress in action.Addresses.Select(address => address.Address))
            {
                if (!string.IsNullOrEmpty(strAddress))
                {
                    if (!strAddress.Contains("{"))
                    {
                        // A literal address is used as both the display name and the SMTP address.
                        AddRecipientToList(listRecipients, strAddress, strAddress);
                    }
                    else
                    {
                        foreach (var recipient in m_message.Recipients)
                        {
                            // Only original recipients found in the users cache contribute. For
                            // example, a template with three recipients, two of them found, gives
                            // at most two addresses, fewer if they resolve to empty or duplicate
                            // values.
                            ADPropertiesCollection recipientData = m_context.UsersCache.FindUser(recipient.Address);
                            if (recipientData != null)
                            {
                                var parserRecip = new CParserPureText();
                                // The context is built with null placeholders, so only the
                                // recipient's directory properties and the message feed the
                                // template.
                                var parserContextRecip = new CParserContext(recipientData, m_context.UsersCache.PropertyNamesCollection, m_message, m_context.AgentLogFile, 
                                                                            m_context.Services, null, m_context.OrganizationContext);
                                parserRecip.Proceed(strAddress, parserContextRecip);
                                trace.LogInfoMessageV("Parsed placeholder value for recipient '{0}': {1}", recipient.Address.SmtpAddress, parserRecip.Result);
                                if (!string.IsNullOrEmpty(parserRecip.Result))
                                {
                                    AddRecipientToList(listRecipients, parserRecip.Result, parserRecip.Result);
                                }
                            }
                        }
                    }
                }
            }

            {
                // The semicolon-joined string is built only for the trace log line.
                StringBuilder builder = new StringBuilder();
                foreach (EmailRecipient recipient in listRecipients)
                {
                    builder.Append(recipient.Address + ";");
                }

                actionForward.Recipients = listRecipients.ToArray();
                // The forward action is added even when no recipients resolved. In that case the
                // trace gets an error instead of being marked succeeded.
                m_response.Actions.Add(actionForward);

                trace.LogInfoMessageV("Recipients for forward message: {0}", builder.ToString());

                if (listRecipients.Count > 0)
                {
                    trace.Succeeded = true;
                }
                else
                {
                    trace.LogErrorMessage("No recipients defined for forward message action");
                }
            }
        }

        /// <summary>
        /// Adds a Main recipient unless one with the same address string is already listed. The
        /// comparison is exact and case-sensitive, so "A@x" and "a@x" both stay, and for a
        /// duplicate the first display name is kept.
        /// </summary>
        void AddRecipientToList(List<EmailRecipient> listRecipients, string strDisplayName, string strAddressSMTP)
        {
            if (listRecipients.FirstOrDefault(recip => recip.Address == strAddressSMTP) == null)
            {
                listRecipients.Add(new EmailRecipient(strDisplayName, strAddressSMTP, EnumRecipientType.Main));
            }
        }

        private void Proceed(ActionRemoveStationery action)
        {
            CTraceItemAction trace = new CTraceItemAction("Remove stationery");
            m_trace.Add(trace);
            
            if (!CSingletonT<CEngineState>.Instance.LicencedUsersContainer.AddUser(m_message.Sender.Address, m_context.AgentLogFile))
            {
                trace.LogErrorMessage(String.Format("Action cannot be performed. Adding {0} to licensed users failed.", m_message.Sender.Address));
                return;
            }

            // Stationery removal applies only to HTML bodies. Other formats return without a
            // response action and without success.
            if (m_message.Body.Format != EnumMailFormat.HighlyFormatted)
            {
                trace.LogInfoMessageV("Message in format {0}. Remove stationery will not be applied.", m_message.Body.Format.ToString());
                return;
            }

            String strHtml = m_message.Body.Text;
            // The factory picks a remover from the HTML content. Null means no remover matched
            // this body.
            CStationeryRemover remover = new CStationaryRemoverFactory().Proceed(strHtml);
            if (remover == null)
            {
                trace.LogInfoMessage("No stationery remover found. Remove stationery will not applied.");
                return;
            }

            trace.LogInfoMessage("Proceeding stationery removing.");

            String strResult = remover.Proceed(strHtml);
            MailActionSetBody actionSetBody = new MailActionSetBody();
            // The cleaned string is wrapped as Unicode, then converted to the original body's
            // encoding, in the same way as a composed body.
            CMessageCompositionExecutorResultBody body = new CMessageCompositionExecutorResultBody(strResult, Encoding.Unicode, EnumMailFormat.HighlyFormatted);
            body.ChangeEncoding(m_message.Body.EncodingFormat);
            actionSetBody.Body = new EmailBody( body.Payload, body.Format, body.EncodingFormat);
            m_message.BodyEx = new CBody(body.Payload, body.Format, body.EncodingFormat);
            // The in-memory body is replaced, and a set-body action is appended without removing
            // earlier set-body actions.
            m_response.Actions.Add(actionSetBody);
            trace.Succeeded = true;
        }

        private void Proceed(ActionRemoveKeyword action)
        {
            // The start time is used only for the duration log line below.
            var startTime = DateTime.Now;
            CTraceItemAction trace = new CTraceItemAction("Remove keywords");
            m_trace.Add(trace);

            if (!CSingletonT<CEngineState>.Instance.LicencedUsersContainer.AddUser(m_message.Sender.Address, m_context.AgentLogFile))
            {
                trace.LogErrorMessage(String.Format("Action cannot be performed. Adding {0} to licensed users failed.", m_message.Sender.Address));
                return;
            }

            bool bAnyKeywordRemoved = false;
            var processor = new CTextRemoverKeyword(action);
            // The handlers are attached before the processor runs, so every subject or body change
            // it reports becomes its own response action and sets the closure flag.
            processor.EventSubjectChanged += subject =>
            {
                m_response.Actions.Add(new MailActionSetSubject(subject));
                trace.LogInfoMessage(String.Format("Keyword successfully removed from subject", m_message.Sender.Address));
                bAnyKeywordRemoved = true;
            };
            processor.EventBodyChanged += body =>
            {
                m_response.Actions.Add(new MailActionSetBody(new EmailBody(body.Payload, body.Format, body.EncodingFormat)));
                trace.LogInfoMessage(String.Format("Keyword successfully removed from body", m_message.Sender.Address));
                bAnyKeywordRemoved = true;
            };
            // The processor reads the current message, including any subject or body changes from
            // earlier actions in this pass.
            processor.Proceed(m_message, m_context.AgentLogFile);

            // The elapsed time is logged whether or not any keyword was removed.
            var length = DateTime.Now - startTime;
            m_context.AgentLogFile.LogInfoMessage($"ActionRemoveKeyword finished in {length.TotalMilliseconds} ms.");

            if (bAnyKeywordRemoved)
            {
                trace.Succeeded = true;
            }
            else
            {
                trace.LogInfoMessage(String.Format("No keyword found", m_message.Sender.Address));
            }
        }

        private void Proceed(ActionRemoveContent action)
        {
            var startTime = DateTime.Now;
            CTraceItemAction trace = new CTraceItemAction("Remove sensitive content");
            m_trace.Add(trace);

            if (!CSingletonT<CEngineState>.Instance.LicencedUsersContainer.AddUser(m_message.Sender.Address, m_context.AgentLogFile))
            {
                trace.LogErrorMessage(String.Format("Action cannot be performed. Adding {0} to licensed users failed.", m_message.Sender.Address));
                return;
            }

            // Sensitive-content removal is delegated to a service taken from the context. Its
            // result carries an optional new subject and an optional new body.
            var service = m_context.Services.GetService<CServiceTextRemoverSensitiveContent>();
            var result = service.Proceed(action, m_message, m_context.AgentLogFile);

            bool applied = false;
            // An empty or null new subject counts as no change. Only a non-empty subject adds a
            // set-subject action.
            if (!string.IsNullOrEmpty(result.NewSubject))
            {
                applied = true;
                m_response.Actions.Add(new MailActionSetSubject(result.NewSubject));
            }
            // Unlike the other body-changing overloads, this one adds a set-body action without
            // updating m_message.BodyEx.
            if (result.NewBody != null)
            {
                applied = true;
                m_response.Actions.Add(new MailActionSetBody(new EmailBody(result.NewBody.Payload, result.NewBody.Format, result.NewBody.EncodingFormat)));
            }
            
            var length = DateTime.Now - startTime;
            m_context.AgentLogFile.LogInfoMessage($"ActionRemoveContent finished in {length.TotalMilliseconds} ms.");

            if (!applied)
            {
                trace.LogErrorMessage("No sensitive content found.");
            }
            // Succeeded is assigned explicitly, so it ends up false when neither the subject nor
            // the body changed.
            trace.Succeeded = applied;
        }
    }
}
