/*
 * Carries out a remove-attachments rule action on one message. It picks attachments by scope (all,
 * by size or by extension), marks each one for removal, saving or both, and appends the resulting
 * actions to the shared response. Proceed is the entry point, and Initialize must run first: it
 * stores the response and clears the list of target paths that path calculation checks for
 * collisions. When saving, each attachment gets a target path built from a filename template, an
 * optional directory-tree template, character normalization, 255-character trimming and a
 * unique-name step. When attachments are removed, the configured notification is skipped, added as
 * an HTML attachment, or composed into the body as a header or footer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common;
using ER.Engine.MessageModel;
using Settings.Actions.RemoveAttachments;
using ER.Shared.RulesProcessor;
using Common.Trace;
using ER.Engine.Common;
using Settings.Filters.Attachments;
using ER.Shared.RulesProcessor.Cache;
using ER.Shared.RulesProcessor.Parser;
using System.IO;
using ER.Shared.Settings.Disclaimers;
using ER.Shared.MessageComposition.Processor;
using C2Common.LogFile;
using ER.Engine.Processor.Services;
using ER.Shared.Text.Rsf;
using ER.Shared.Placeholders;
using System.Text.RegularExpressions;

namespace ER.Engine.Processor
{
	/// <summary>
	/// Holds per-message state (context, message, trace) from the constructor and per-call state
	/// (response, assigned paths) from Initialize. Calling Proceed again resets only the per-call
	/// state.
	/// </summary>
	class CActionExecutorRemoveAttachments
	{

		public CActionExecutorRemoveAttachments(IRulesProcessorContext context, CMessage message, CTraceItemAction trace)
		{
			m_context = context;
			m_message = message;
			m_trace = trace;

			// The scope picks the collector. CreateWcfActionSaveRemove looks the scope up here, so
			// a scope value missing from this map makes the indexer throw KeyNotFoundException.
			m_scopeToCollectFunctionMapping = new Dictionary<ActionRemoveAttachments.EnumScope, Func<IEnumerable<EmailAttachment>, ActionRemoveAttachments, List<EmailAttachment>>>
			{
				{ActionRemoveAttachments.EnumScope.All, CollectAllAttachments},            
				{ActionRemoveAttachments.EnumScope.SpecifiedBySize, CollectAttachmentsBySize},
				{ActionRemoveAttachments.EnumScope.SpecifiedByType, CollectAttachmentsByType},
			};

			// Header and footer share one handler. GetCompositionLayout reads action.Notification
			// again to choose the top or bottom slot.
			m_notificationToActionMapping = new Dictionary<ActionRemoveAttachments.EnumNotification, Action<ActionRemoveAttachments>>
			{
				{ActionRemoveAttachments.EnumNotification.None, DoNotInsertNotification},
				{ActionRemoveAttachments.EnumNotification.AttachAsHtml, AttachNotificationAsHtml},
				{ActionRemoveAttachments.EnumNotification.InsertAsFooter, InsertNotificationToMessage},
				{ActionRemoveAttachments.EnumNotification.InsertAsHeader, InsertNotificationToMessage},
			};

		}

		public void Proceed(ActionRemoveAttachments action, MailProcessingResponse response, CTraceItemAction trace)
		{
			// Must run before anything else: it sets the response that later steps append to and
			// clears paths assigned during an earlier call.
			Initialize(response);

			// With no attachments, nothing is added to the response and trace.Succeeded is left
			// unchanged.
			if (m_message.Attachments.Count() <= 0)
			{

				m_trace.LogInfoMessage("Message has no attachments. Quiting action.");
				return;
			}

			LogAttachmentsDetails("Message attachments", m_message.Attachments);

			MailActionSaveRemoveAttachments removeAction = CreateWcfActionSaveRemove(action);
			// Null means the scope collected nothing, so the action ends without marking the trace
			// as succeeded.
			if (removeAction == null)
			{
				return;
			}

			m_response.Actions.Add(removeAction);

			// Success is recorded as soon as the save/remove action is queued, before any
			// notification is built.
			trace.Succeeded = true;

			// Remove has the same value for every processed attachment, so one is found only for
			// OnlyDelete and SaveAndDelete. A Save-only action produces no notification.
			EmailAttachmentProcessed removedAttachment = removeAction.AttachmentsToProcess.FirstOrDefault(attachment => attachment.Remove);
			if (removedAttachment == null)
			{
				return;
			}
			CreateWcfActionForNotification(action);
		}

		private void Initialize(MailProcessingResponse response)
		{
			m_response = response;
			m_calculatedTargetFilePaths = new List<string>();
		}

		private void CreateWcfActionForNotification(ActionRemoveAttachments action)
		{
			// Dispatches on the notification kind. The indexer throws for any value that is not
			// one of the four mapped kinds.
			m_notificationToActionMapping[action.Notification].Invoke(action);
		}

		private void DoNotInsertNotification(ActionRemoveAttachments action)
		{
			m_trace.LogInfoMessage("Skipping adding notification.");
		}

		private void AttachNotificationAsHtml(ActionRemoveAttachments action)
		{
			m_trace.LogInfoMessage("Adding notification as html attachment.");

			// The sender's user record feeds placeholder resolution in the template.
			var userData = m_context.UsersCache.FindUser(m_message.Sender.Address);

			CParserContext parserContext = new CParserContext(userData, m_context.UsersCache.PropertyNamesCollection, m_message, m_context.AgentLogFile,
			   m_context.Services, action.NotificationTemplateHtml.Placeholders, this.m_context.OrganizationContext);
			// Text mode with no image collection, so the template is resolved to HTML text only
			// and no images are gathered.
			var htmlParser = new CParserHtml(CParserHtml.ParserWorkingMode.Text, null);

			htmlParser.Proceed(action.NotificationTemplateHtml.Content, parserContext);

			// The resolved HTML is stored as UTF-8 bytes encoded in Base64 under a fixed file
			// name. It goes out as its own add-attachments action after the save/remove action.
			EmailAttachmentAdded notificationHtmlAttachment = new EmailAttachmentAdded
			{
				FilePath = "Attachment removal notification.html",
				Payload = Convert.ToBase64String(Encoding.UTF8.GetBytes(htmlParser.Result)),
			};

			MailActionAddAttachments addAttachment = new MailActionAddAttachments
			{
				Attachments = new[] { notificationHtmlAttachment },
			};

			m_response.Actions.Add(addAttachment);
		}

		private void InsertNotificationToMessage(ActionRemoveAttachments action)
		{
			m_trace.LogInfoMessage("Inserting notification into message.");

			// Places the notification template in the top slot for a header and in the bottom slot
			// otherwise, for all three body formats.
			CompositionLayoutsContainer compositions = GetCompositionLayout(action);

			var userData = m_context.UsersCache.FindUser(m_message.Sender.Address);

			CMessageCompositionExecutorResultBody modifiedBody = null;

			// Only the branch matching the current body format runs. Any other format leaves
			// modifiedBody null, so no set-body action is added.
			switch (m_message.Body.Format)
			{
				case EnumMailFormat.HighlyFormatted:
					{
						CompositionImages compositionImages = compositions.Html.Images;

						// A collection is always handed to the parser, so images it gathers while
						// resolving placeholders can be attached afterwards.
						if (compositionImages == null)
						{
							compositionImages = new CompositionImages();
						}

						CMessageCompositionExecutorHtml htmlcomposition = new CMessageCompositionExecutorHtml(m_message.BodyEx.Text,
							compositions.Html, m_context.AgentLogFile);

						// The composition executor calls this to resolve placeholders in the
						// notification markup. Image mode fills compositionImages as a side
						// effect.
						htmlcomposition.PlaceholdersReplacer = (strHtml) =>
						{
							CParserContext parserContext = new CParserContext(userData, m_context.UsersCache.PropertyNamesCollection, m_message, m_context.AgentLogFile,
							   m_context.Services, compositions.Html.Placeholders, this.m_context.OrganizationContext);
							var htmlParser = new CParserHtml(CParserHtml.ParserWorkingMode.Image, compositionImages);
							htmlParser.Proceed(strHtml, parserContext);
							return htmlParser.Result;
						};

						// The executor is given the position that the reply-separator service
						// reports for the HTML body.
						htmlcomposition.PositionFinder = (strHtml) =>
						 {
							 ReplySeparatorFinderResult replySeparatorData = m_context.Services.GetService<CServiceReplySeparatorFinder>()
														.Proceed(strHtml, EnumMailFormat.HighlyFormatted, m_context.AgentLogFile);

							 return replySeparatorData.Position;
						 };

						modifiedBody = htmlcomposition.Proceed();

						// Images gathered by the parser are sent as a separate add-attachments
						// action.
						if (compositionImages != null && compositionImages.Count() > 0)
						{
							var compositionImagesAction = new MailActionAddAttachments(compositionImages.Select(x => new EmailAttachmentAdded(x)));
							m_response.Actions.Add(compositionImagesAction);
						}
						break;
					}
				case EnumMailFormat.PlainText:
					{
						// Follows the same pattern as the HTML branch: the plain-text parser
						// resolves placeholders, and the separator search runs in plain-text mode.
						CMessageCompositionExecutorPureText textComposition = new CMessageCompositionExecutorPureText(m_message.BodyEx.Text,
							compositions.PureText, m_context.AgentLogFile);
						textComposition.PlaceholdersReplacer = (strText) =>
						{
							CParserContext parserContext = new CParserContext(userData, m_context.UsersCache.PropertyNamesCollection, m_message, m_context.AgentLogFile,
							   m_context.Services, compositions.PureText.Placeholders, this.m_context.OrganizationContext);
							var textParser = new CParserPureText();
							textParser.Proceed(strText, parserContext);
							return textParser.Result;
						};

						textComposition.PositionFinder = (strText) =>
						  {
							  ReplySeparatorFinderResult replySeparatorData = m_context.Services.GetService<CServiceReplySeparatorFinder>()
														  .Proceed(strText, EnumMailFormat.PlainText, m_context.AgentLogFile);
							  return replySeparatorData.Position;
						  };


						modifiedBody = textComposition.Proceed();

						break;
					}
				case EnumMailFormat.RichText:
					{
						// RTF composition works on the body payload rather than its text, using
						// the RTF parser and the RTF separator search.
						CMessageCompositionExecutorRtf rtfComposition = new CMessageCompositionExecutorRtf(m_message.BodyEx.Payload,
							compositions.Rtf, m_context.AgentLogFile);
						rtfComposition.PlaceholdersReplacer = (strRtf) =>
						{
							CParserContext parserContext = new CParserContext(userData, m_context.UsersCache.PropertyNamesCollection, m_message, m_context.AgentLogFile,
							 m_context.Services, compositions.Rtf.Placeholders, this.m_context.OrganizationContext);
							var rtfParser = new CParserRtf();
							rtfParser.Proceed(strRtf, parserContext);
							return rtfParser.Result;
						};

						rtfComposition.PositionFinder = (strRtf) =>
						 {
							 ReplySeparatorFinderResult replySeparatorData = m_context.Services.GetService<CServiceReplySeparatorFinder>()
														 .Proceed(strRtf, EnumMailFormat.RichText, m_context.AgentLogFile);
							 return replySeparatorData.Position;
						 };

						modifiedBody = rtfComposition.Proceed();

						break;
					}
			}

			if (modifiedBody != null)
			{
				// The composed body is converted back to the message's original encoding before it
				// is sent as a set-body action.
				modifiedBody.ChangeEncoding(m_message.Body.EncodingFormat);

				MailActionSetBody wcfBodyModified = new MailActionSetBody(new EmailBody(modifiedBody.Payload, modifiedBody.Format,
					modifiedBody.EncodingFormat));

				m_response.Actions.Add(wcfBodyModified);
			}

			m_trace.LogInfoMessage("Applying notification composition.");
		}

		private CompositionLayoutsContainer GetCompositionLayout(ActionRemoveAttachments action)
		{
			CompositionLayoutsContainer compositions = new CompositionLayoutsContainer();

			compositions.Html.Placeholders = action.NotificationTemplateHtml.Placeholders;
			compositions.Rtf.Placeholders = action.NotificationTemplateRtf.Placeholders;
			compositions.PureText.Placeholders = action.NotificationTemplatePlainText.Placeholders;

			// Only InsertAsHeader goes to the top. Every other value goes to the bottom, which
			// given the mapping means InsertAsFooter. Placeholders are copied for all three
			// formats either way.
			if (action.Notification == ActionRemoveAttachments.EnumNotification.InsertAsHeader)
			{
				compositions.Html.Top.Content = action.NotificationTemplateHtml.Content;
				compositions.Html.Top.Visible = true;
				compositions.Rtf.Top.Content = action.NotificationTemplateRtf.Content;
				compositions.Rtf.Top.Visible = true;
				compositions.PureText.Top.Content = action.NotificationTemplatePlainText.Content;
				compositions.PureText.Top.Visible = true;
				return compositions;
			}
			compositions.Html.Bottom.Content = action.NotificationTemplateHtml.Content;
			compositions.Html.Bottom.Visible = true;
			compositions.Rtf.Bottom.Content = action.NotificationTemplateRtf.Content;
			compositions.Rtf.Bottom.Visible = true;
			compositions.PureText.Bottom.Content = action.NotificationTemplatePlainText.Content;
			compositions.PureText.Bottom.Visible = true;

			return compositions;
		}

		private MailActionSaveRemoveAttachments CreateWcfActionSaveRemove(ActionRemoveAttachments action)
		{
			// Collectors return a new list, so an empty list (not null) means no attachment
			// matched.
			List<EmailAttachment> attachmentsToProcess = m_scopeToCollectFunctionMapping[action.Scope].Invoke(m_message.Attachments, action);
			if (attachmentsToProcess.Count == 0)
			{
				m_trace.LogInfoMessage("No attachments collected.");
				return null;
			}

			MailActionSaveRemoveAttachments wcfAction = new MailActionSaveRemoveAttachments();

			// The Save and Remove flags come straight from the processing type: Save gives save
			// only, OnlyDelete gives remove only, and SaveAndDelete gives both.
			bool saveMode = action.ProcessingType == ActionRemoveAttachments.EnumProcessingType.SaveAndDelete ||
							action.ProcessingType == ActionRemoveAttachments.EnumProcessingType.Save;

			bool removeMode = action.ProcessingType == ActionRemoveAttachments.EnumProcessingType.OnlyDelete ||
							action.ProcessingType == ActionRemoveAttachments.EnumProcessingType.SaveAndDelete;

			string targetPath = action.TargetFolderPath;

			var attachbuffer = new List<EmailAttachmentProcessed>();

			foreach (var attachmentToProcess in attachmentsToProcess)
			{
				EmailAttachmentProcessed attachment = new EmailAttachmentProcessed(attachmentToProcess);

				attachment.Remove = removeMode;
				attachment.Save = saveMode;

				// Without saving there is no target path to compute. The attachment is queued and
				// recorded on the message's processed list with no path.
				if (saveMode == false)
				{
					attachbuffer.Add(attachment);
					m_message.ProcessedAttachments.Add(new CProcessedAttachment(attachment.Attachment.FileName, EnumAttachmentAction.Remove));
					continue;
				}

				// The path is added to the assigned list as soon as it is computed, so later
				// attachments in this loop see it as taken. Two attachments both named a.pdf
				// therefore get different paths.
				string strPath = CalculateTargetFilePath(action, targetPath, attachmentToProcess);

				m_calculatedTargetFilePaths.Add(strPath);

				attachment.TargetFilePath = strPath;

				m_message.ProcessedAttachments.Add(new CProcessedAttachment(attachment.Attachment.FileName, EnumAttachmentAction.Remove, strPath));

				attachbuffer.Add(attachment);
			}

			wcfAction.AttachmentsToProcess = attachbuffer.ToArray();
			// The IfFileExists setting is passed on with the action. Its AddUniqueNumber value
			// also drives renaming in CalculateTargetFilePath.
			wcfAction.IfFileExists = action.IfFileExists;

			return wcfAction;
		}

		private string CalculateTargetFilePath(ActionRemoveAttachments action, string strTargetPath, EmailAttachment attachmentToProcess)
		{
			// The extension always comes from the original file name, so the template supplies
			// only the stem. For example, if the template resolves to Copy for report.pdf, the
			// name becomes Copy.pdf.
			string resolvedFileName = ResolveDumpFileName(attachmentToProcess.FileName, action.FilenameTemplate);
			string extension = Path.GetExtension(attachmentToProcess.FileName) ?? string.Empty;

			// Stem and extension are normalized separately, so forbidden characters become
			// underscores before the length checks.
			resolvedFileName = Normalize(resolvedFileName);
			extension = Normalize(extension);

			string path = strTargetPath;

			// A directory tree, when given, is appended below the target folder and the result
			// always ends in a backslash. For example, target C:\Dump\ and resolved tree
			// \Sales\North give C:\Dump\Sales\North\.
			if (action.DirectoryTreeTemplate != null && action.DirectoryTreeTemplate.Count() > 0)
			{
				path = ResolveDumpDirectoryPath(action.DirectoryTreeTemplate);
				path = NormalizeDirectoryPath(path);
				path = String.Format("{0}\\{1}\\", strTargetPath.TrimEnd(new[] { '\\' }), path.Trim(new[] { '\\' }));
			}

			string newPath = Path.Combine(path, resolvedFileName + extension);

			// An over-long folder cannot be brought under the limit by trimming the name. The
			// untrimmed path is returned, skipping both the shortening and the uniqueness steps.
			if (path.Length > 255)
			{
				string message = String.Format("Path size exceeded! Path: {0} Length: {1}. File might not be visible in windows explorer", path, path.Length);
				m_trace.LogInfoMessage(message);

				return newPath;
			}

			// Example of trimming: with a folder of 200 characters and the extension .pdf, the
			// stem is cut to 255 - 200 - 1 - 4 = 50 characters, where the 1 stands for a
			// separator.
			if (newPath.Length > 255)
			{
				if (path.Length < 255 - 12)
				{
					resolvedFileName = resolvedFileName.Substring(0, 255 - path.Length - 1 - extension.Length);
				}
				else
				{
					// The folder already takes 243 to 254 characters, so the stem is cut to 8
					// characters. The full path can still go past 255, and a stem shorter than 8
					// characters is kept whole.
					resolvedFileName = resolvedFileName.Substring(0, Math.Min(8, resolvedFileName.Length));
				}

				var message = string.Format("Filename converted to: {0}{1}", resolvedFileName, extension);
				m_context.AgentLogFile.LogInfoMessage(message, EnumC2LogFileLevel.eDebug);
			}

			// Rebuilt because the stem may have been shortened.
			newPath = Path.Combine(path, resolvedFileName + extension);

			// A name counts as taken if the file exists on disk or an earlier attachment in this
			// call was given it. Only AddUniqueNumber renames; other settings return the clashing
			// path unchanged.
			if (TargetPathIsUnique(newPath) == false)
			{
				switch (action.IfFileExists)
				{
					case ActionRemoveAttachments.EnumIfFileExists.AddUniqueNumber:
						newPath = EnsureUniqueFilename(newPath);
						break;
					default:
						break;
				}
			}

			return newPath;
		}

		private string EnsureUniqueFilename(string strFilePath)
		{
			// Each attempt is built from the original stem, so suffixes never pile up across
			// retries.
			string strFilenameNoExt = Path.GetFileNameWithoutExtension(strFilePath);
			string strExtension = Path.GetExtension(strFilePath);
			string strDirectory = Path.GetDirectoryName(strFilePath);

			string strCurrentFilename = strFilenameNoExt;

			do
			{
				string strCounter = string.Empty;

				DateTime timeNow = DateTime.Now;
				// The counter comes from CUniqueCounterGenerator, fed a random number whose seed
				// is the current tick count cast to int.
				strCounter = CUniqueCounterGenerator.Proceed((new Random((int)timeNow.Ticks)).Next());

				// If that yields nothing, a plain random number from 0 to Int32.MaxValue - 1
				// serves as the counter.
				if (string.IsNullOrEmpty(strCounter) == true)
				{
					Random rnd = new Random((int)DateTime.Now.Ticks);
					int counter = rnd.Next(Int32.MaxValue);
					strCounter = String.Format("{0}", counter);
				}

				// Stem and counter are joined by a hyphen. For example, stem report and counter 42
				// give report-42.
				strCurrentFilename = String.Format("{0}-{1}", strFilenameNoExt, strCounter);

				int maxPathLength = 255;

				// If the suffix makes the path too long, stems shorter than 9 characters are
				// replaced by the suffix alone, and stems of 9 + suffix length or more lose as many
				// characters as the suffix adds. Middling stems keep the long name.
				if (Path.Combine(strDirectory, strCurrentFilename + strExtension).Length > maxPathLength)
				{
					if(strFilenameNoExt.Length < 9)
					{
						strCurrentFilename = String.Format("{0}", strCounter.Replace("-", String.Empty));
					}
					else if (strFilenameNoExt.Length >= 9 + strCounter.Length)
					{
						strCurrentFilename = String.Format("{0}{1}", strFilenameNoExt.Substring(0, strFilenameNoExt.Length - strCounter.Length), strCounter);
					}
				}

				var message = string.Format("Filename changed to unique: {0}", strCurrentFilename);
				m_context.AgentLogFile.LogInfoMessage(message, EnumC2LogFileLevel.eDebug);
				
			} while (TargetPathIsUnique(Path.Combine(strDirectory, strCurrentFilename + strExtension)) == false);

			return Path.Combine(strDirectory, strCurrentFilename + strExtension);
		}

		private bool TargetPathIsUnique(string strFilePath)
		{
			// Checks the disk first, then the names already assigned in this call. The list lookup
			// is an exact, case-sensitive string match.
			if (File.Exists(strFilePath) == true)
			{
				return false;
			}

			if (m_calculatedTargetFilePaths.Contains(strFilePath) == true)
			{
				return false;
			}

			return true;
		}

		private string ResolveDumpFileName(string strOriginalFileName, TemplateText templateFilename)
		{
			string filename = strOriginalFileName;
			string extension = Path.GetExtension(strOriginalFileName);
			string filenameNoExt = Path.GetFileNameWithoutExtension(strOriginalFileName);

			var userData = this.m_context.UsersCache.FindUser(this.m_message.Sender.Address);

			CParserContext parserContext = new CParserContext(userData, m_context.UsersCache.PropertyNamesCollection, m_message,
				m_context.AgentLogFile, m_context.Services, templateFilename.Placeholders, this.m_context.OrganizationContext);
			CParserPureText parser = new CParserPureText();

			// The filename template is resolved as plain text, using the sender's data and the
			// template's own placeholders.
			parser.Proceed(templateFilename.Content, parserContext);

			// Line breaks and spaces at the ends are dropped here; any inner line breaks are
			// removed later by Normalize.
			filename = parser.Result.Trim(new char[] { '\n', '\r', ' ' });
			// The fixed token in the resolved text is replaced with the original name without its
			// extension. A template that holds only that token therefore keeps the original stem.
			filename = filename.Replace("{7C0E590B-45FC-4a6f-85CF-9975A5A5CBFB}", filenameNoExt);

			return filename;
		}

		private List<EmailAttachment> CollectAttachmentsByType(IEnumerable<EmailAttachment> attachments, ActionRemoveAttachments action)
		{
			m_trace.LogInfoMessage(string.Format("Collecting attachments by type: {0}", action.AttachmentsFilenamesCollection));
			return CollectByType(attachments, action.AttachmentsFilenamesCollection);
		}

		private List<EmailAttachment> CollectAttachmentsBySize(IEnumerable<EmailAttachment> attachments, ActionRemoveAttachments action)
		{
			m_trace.LogInfoMessage(string.Format("Collecting attachments by size: {0}", action.AttachmentsSizeDesc));
			return CollectBySize(attachments, action.AttachmentsSizeDesc);
		}

		private List<EmailAttachment> CollectAllAttachments(IEnumerable<EmailAttachment> attachments, ActionRemoveAttachments action)
		{
			m_trace.LogInfoMessage("Collecting all attachments");
			// Copies the sequence into a new list, so every attachment is selected.
			return new List<EmailAttachment>(attachments);
		}

		private string ResolveDumpDirectoryPath(IPlaceholderDesc[] directoryTreePlaceholders)
		{
			m_trace.LogInfoMessage("Resolving directory tree template");

			var userData = this.m_context.UsersCache.FindUser(this.m_message.Sender.Address);
			
			PlaceholdersCollection placeholders = new PlaceholdersCollection();

			string path = string.Empty;

			StringBuilder sbTemplate = new StringBuilder();

			// Each placeholder's tag becomes one folder level. Tags A and B give the template
			// \A\B, which the parser resolves using only these placeholders.
			foreach (var placeholderDesc in directoryTreePlaceholders)
			{
				placeholders.Add(placeholderDesc);
				sbTemplate.Append("\\");
				sbTemplate.Append(placeholderDesc.Tag);
			}

			string template = sbTemplate.ToString();
			 
			CParserContext parserContext = new CParserContext(userData, m_context.UsersCache.PropertyNamesCollection, m_message,
				m_context.AgentLogFile, m_context.Services, placeholders, this.m_context.OrganizationContext);
			CParserPureText parser = new CParserPureText();

			parser.Proceed(template, parserContext);

			// A resolved value that contains backslashes adds extra folder levels.
			// NormalizeDirectoryPath later cleans each level separately.
			path = parser.Result.Trim(new char[] { '\n', '\r', ' ' });

			m_trace.LogInfoMessage(string.Format("Directory tree template resolved to: {0}", path));

			return path;
		}

		private List<EmailAttachment> CollectByType(IEnumerable<EmailAttachment> allMessageAttachments, AttachmentsFilenamesCollectionsArray attachFilenamesList)
		{
			var attachments = new List<EmailAttachment>();

			foreach (EmailAttachment messageAttachment in allMessageAttachments)
			{
				bool found = CheckAttachmentType(messageAttachment, attachFilenamesList);

				if (found)
				{
					attachments.Add(messageAttachment);
				}
			}
			return attachments;
		}

		private bool CheckAttachmentType(EmailAttachment attach, AttachmentsFilenamesCollectionsArray attachFilenamesCollection)
		{
			// Attachments with no file name never match any type.
			if (attach == null || attach.FileName == null)
			{
				return false;
			}

			string attachmentExtension = Path.GetExtension(attach.FileName).Trim();

			foreach (AttachmentsFilenamesCollection attachReq in attachFilenamesCollection)
			{
				// Each filter entry is a semicolon-separated list such as *.pdf;*.doc. Empty
				// entries are dropped and asterisks removed, leaving .pdf and .doc.
				string[] attachExtensions = attachReq.Collection.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

				foreach (string attachExtension in attachExtensions)
				{
					string strRequestedExt = attachExtension.Replace("*", string.Empty).Trim();

					// The compare ignores case, so report.PDF matches *.pdf. A bare * becomes an
					// empty string, which matches only files without an extension, because
					// Path.GetExtension returns an empty string for them.
					if (string.Compare(attachmentExtension, strRequestedExt, true) == 0)
					{
						return true;
					}
				}
			}

			return false;
		}

		private List<EmailAttachment> CollectBySize(IEnumerable<EmailAttachment> allAttachmentsCollection, AttachmentsSizeDesc sizeDesc)
		{
			List<EmailAttachment> filteredAttachments = null;

			// Any value other than LargestSize is treated as TotalSize.
			switch (sizeDesc.WhatToCheck)
			{
				case AttachmentsSizeDesc.EnumWhatToCheck.LargestSize:
					filteredAttachments = CollectByIndividualSize(allAttachmentsCollection, sizeDesc);
					break;
				case AttachmentsSizeDesc.EnumWhatToCheck.TotalSize:
				default:
					filteredAttachments = CollectByTotalSize(allAttachmentsCollection, sizeDesc);
					break;
			}
			return filteredAttachments;
		}

		private List<EmailAttachment> CollectByTotalSize(IEnumerable<EmailAttachment> allAttachmentsCollection, AttachmentsSizeDesc sizeDesc)
		{
			List<EmailAttachment> filteredAttachments = new List<EmailAttachment>();

			long totalSize = 0;

			foreach (var attachment in allAttachmentsCollection)
			{
				totalSize += attachment.Size;
			}

			// All or nothing: if the sum of all sizes is in range, every attachment is returned;
			// otherwise none is. For example, 300 KB + 900 KB against an upper bound of 1 MB sums
			// to 1,228,800 bytes and returns an empty list.
			if (CheckSize(sizeDesc, totalSize))
			{
				return new List<EmailAttachment>(allAttachmentsCollection);
			}
			return filteredAttachments;
		}

		private bool CheckSize(AttachmentsSizeDesc sizeDesc, long attachSize)
		{
			decimal fromValue = GetSizeInBytes(sizeDesc.From);
			decimal toValue = GetSizeInBytes(sizeDesc.To);
			bool fromCheckResult = false;
			bool toCheckResult = false;
			// A disabled bound always passes, and enabled bounds are inclusive. For example, From
			// set to 1 MB with To disabled accepts 1,048,576 bytes but rejects 1,048,575.
			if (!sizeDesc.From.Enabled || attachSize >= fromValue)
			{
				fromCheckResult = true;
			}
			if (!sizeDesc.To.Enabled || attachSize <= toValue)
			{
				toCheckResult = true;
			}
			return (fromCheckResult && toCheckResult);
		}

		private decimal GetSizeInBytes(AttachmentsSizeDesc.SizeDesc sizeDesc)
		{
			decimal valueInBytes = sizeDesc.Value;

			// Any unit other than KB or MB is taken as bytes already.
			switch (sizeDesc.Unit)
			{
				case AttachmentsSizeDesc.EnumAttachmentSizeUnit.KB:
					valueInBytes = valueInBytes * 1024;
					break;
				case AttachmentsSizeDesc.EnumAttachmentSizeUnit.MB:
					valueInBytes = valueInBytes * 1024 * 1024;
					break;
			}
			return valueInBytes;
		}

		private List<EmailAttachment> CollectByIndividualSize(IEnumerable<EmailAttachment> allAttachmentsCollection, AttachmentsSizeDesc sizeDesc)
		{
			var attachments = new List<EmailAttachment>();

			foreach (var attachment in allAttachmentsCollection)
			{
				// Each attachment is tested on its own against the same range.
				if (CheckSize(sizeDesc, attachment.Size))
				{
					attachments.Add(attachment);
				}
			}

			return attachments;
		}

		private void LogAttachmentsDetails(string message, IEnumerable<EmailAttachment> allMessageAttachments)
		{
			// Details are built only at debug level, so the string work is skipped otherwise.
			if (m_context.AgentLogFile.LogLevel != EnumC2LogFileLevel.eDebug)
			{
				return;
			}

			if (allMessageAttachments.Count() == 0)
			{
				m_context.AgentLogFile.LogInfoMessage(string.Format("{0} none", new object[0]), EnumC2LogFileLevel.eDebug);
				return;
			}

			StringBuilder builder = new StringBuilder();

			foreach (var attach in allMessageAttachments)
			{
				// Produces entries such as a.pdf (1200 B), and the trailing comma and space are
				// trimmed before logging.
				builder.AppendFormat("{0} ({1} B), ", attach.FileName, attach.Size);
			}

			m_context.AgentLogFile.LogInfoMessage(string.Format("{0} {1}", new[] { message, builder.ToString().Trim(new[] { ' ', ',' }) }), EnumC2LogFileLevel.eDebug);
		}

		private string Normalize(string strFilename)
		{
			strFilename = strFilename.Replace("\r", "");
			strFilename = strFilename.Replace("\n", "");

			// Each character from the set backslash, slash, colon, asterisk, question mark, double
			// quote, angle brackets and pipe becomes an underscore.
			string normalized = m_regex.Replace(strFilename, "_");

			// A name made only of dots, such as .., becomes __. An empty string stays empty.
			if (normalized.Length > 0 && normalized.Trim('.').Length == 0)
			{
				normalized = normalized.Replace('.', '_');
			}

			return normalized;
		}

		private string NormalizeDirectoryPath(string strPath)
		{
			// Splitting on backslash keeps the separators out of Normalize, which would otherwise
			// turn them into underscores.
			string[] segments = strPath.Split('\\');

			for (int i = 0; i < segments.Length; i++)
			{
				segments[i] = Normalize(segments[i]);
			}

			return String.Join("\\", segments);
		}

		private Regex m_regex = new Regex("[\\\\/:*?\"<>|]");

		IRulesProcessorContext m_context;
		CTraceItemAction m_trace;
		CMessage m_message;
		/// <summary>
		/// Set by Initialize; every action produced is appended here.
		/// </summary>
		MailProcessingResponse m_response;

		/// <summary>
		/// Maps each scope to its collector; filled in the constructor.
		/// </summary>
		private Dictionary<ActionRemoveAttachments.EnumScope, Func<IEnumerable<EmailAttachment>, ActionRemoveAttachments, List<EmailAttachment>>> m_scopeToCollectFunctionMapping;
		private Dictionary<ActionRemoveAttachments.EnumNotification, Action<ActionRemoveAttachments>> m_notificationToActionMapping;

		/// <summary>
		/// Target paths handed out since the last Initialize. Used together with the disk check to
		/// keep paths distinct within one message.
		/// </summary>
		List<string> m_calculatedTargetFilePaths;
	}
}
