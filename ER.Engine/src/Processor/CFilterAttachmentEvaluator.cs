/*
 * Decides whether a message's attachments satisfy one attachment condition of a rule. Proceed
 * switches on the filter type: absence, presence, exact count, file name masks or a size range.
 * Helpers turn the rule's masks into one regular expression and its size bounds into bytes. The
 * outcome is kept in m_bResult, which starts as true and lives as long as the evaluator.
 */
using Settings.Filters.Attachments;

namespace ER.Engine.Processor
{
	using ER.Shared.RulesProcessor;
	using global::Settings.Filters;
	using System.Text;
	using System.Text.RegularExpressions;

	internal class CFilterAttachmentEvaluator
	{
		private IRulesProcessorContext m_context;
		private bool m_bResult = true;

		public CFilterAttachmentEvaluator( IRulesProcessorContext context)
		{
			m_context = context;

		}



		/// <summary>
		/// None sets false when any attachment exists, and Any sets false when there are none.
		/// SpecificCount compares the count with condition.Count, while ByFileType and ByFileSize
		/// take the helper's result. A filter type outside these cases returns m_bResult as it
		/// stands.
		/// </summary>
		public bool Proceed(FilterAttachments condition, MessageModel.CMessage message)
		{
			switch (condition.AtachmentFilterType)
			{
				case FilterAttachments.EnumAttachmentFilter.None:
					if (message.Attachments.Length > 0)
					{
						m_bResult = false;
					}

					break;

				case FilterAttachments.EnumAttachmentFilter.Any:
					if (message.Attachments.Length <= 0)
					{
						m_bResult = false;
					}

					break;

				case FilterAttachments.EnumAttachmentFilter.ByFileType:
					{
						if (message.Attachments.Length <= 0)
						{
							m_bResult = false;
						}

						// With no attachments the helper's loop never runs, so it returns false.
						m_bResult = CheckByType(message.Attachments, condition.FilenameCollection);
						break;
					}

				case FilterAttachments.EnumAttachmentFilter.ByFileSize:
					{
						if (message.Attachments.Length <= 0)
						{
							m_bResult = false;
						}

						// With no attachments the total size is 0 and is still checked against the
						// range, while the largest-size check returns false.
						m_bResult = CheckBySize(message.Attachments, condition.SizeDesc);					
						break;
					}
				case FilterAttachments.EnumAttachmentFilter.SpecificCount:
					m_bResult = message.Attachments.Length == condition.Count;
					break;
			}

			return m_bResult;
		}


		/// <summary>
		/// LargestSize tests attachments one by one; TotalSize and any other value test the sum of
		/// all sizes.
		/// </summary>
		private bool CheckBySize(Common.EmailAttachment[] allAttachmentsCollection, AttachmentsSizeDesc sizeDesc)
		{
			bool result = false;
			switch (sizeDesc.WhatToCheck)
			{
				case AttachmentsSizeDesc.EnumWhatToCheck.LargestSize:
					result = CheckByLargestSize(allAttachmentsCollection, sizeDesc);
					break;

				case AttachmentsSizeDesc.EnumWhatToCheck.TotalSize:
				default:
					result = CheckByTotalSize(allAttachmentsCollection, sizeDesc);
					break;
			}

			return result;
		}

		/// <summary>
		/// For outlook message's summary attachments size
		/// </summary>
		private bool CheckByTotalSize(Common.EmailAttachment[] allAttachmentsCollection, AttachmentsSizeDesc sizeDesc)
		{
			// Example: attachments of 300 and 900 bytes give 1200, which is then tested against
			// the range.
			long allAttachsize = 0;
			foreach (Common.EmailAttachment attach in allAttachmentsCollection)
			{
				allAttachsize += attach.Size;
			}

			return CheckSize(sizeDesc, allAttachsize);

		}

		/// <summary>
		/// Checks if any message attachment has size greater than specified in rule
		/// </summary>
		private bool CheckByLargestSize(Common.EmailAttachment[] allAttachmentsCollection, AttachmentsSizeDesc sizeDesc)
		{
			// Returns true as soon as one attachment's own size lies within the range.
			foreach (Common.EmailAttachment attach in allAttachmentsCollection)
			{
				if (CheckSize(sizeDesc, attach.Size))
				{
					return true;
				}
			}

			return false;
		}

		private bool CheckSize(AttachmentsSizeDesc sizeDesc, long attachSize)
		{
			// Converts both bounds to bytes using 1024-based units, and any other unit leaves the
			// value as entered. Example: From 1 KB and To 2 MB become 1024 and 2097152, so a
			// 1500-byte attachment passes.
			decimal from = sizeDesc.From.Value;
			decimal to = sizeDesc.To.Value;

			switch (sizeDesc.From.Unit)
			{
				case AttachmentsSizeDesc.EnumAttachmentSizeUnit.KB:
					from *= 1024;
					break;
				case AttachmentsSizeDesc.EnumAttachmentSizeUnit.MB:
					from *= 1024 * 1024;
					break;
			}

			switch (sizeDesc.To.Unit)
			{
				case AttachmentsSizeDesc.EnumAttachmentSizeUnit.KB:
					to *= 1024;
					break;
				case AttachmentsSizeDesc.EnumAttachmentSizeUnit.MB:
					to *= 1024 * 1024;
					break;
			}

			bool fromCheckResult = false;
			bool toCheckResult = false;

			// A disabled bound always passes. Both bounds are inclusive, so a size equal to From
			// or To is in range.
			if (!sizeDesc.From.Enabled || attachSize >= from)
			{
				fromCheckResult = true;
			}

			if (!sizeDesc.To.Enabled || attachSize <= to)
			{
				toCheckResult = true;
			}

			if (fromCheckResult == true)
			{
				return toCheckResult;
			}
			else
			{
				return false;
			}
		}

		private bool CheckAttachmentType(
			Common.EmailAttachment attach,
			AttachmentsFilenamesCollectionsArray filenameCollection)
		{
			// Mask strings are joined as they stand, then split on ';'. Empty pieces are skipped
			// and the rest are trimmed and escaped, so only '*' acts as a wildcard and '?' matches
			// literally. Example: "*.doc; *.pdf" becomes ^(?:([^$\s,;]*\.doc)|([^$\s,;]*\.pdf))$,
			// which matches "Report.PDF" because of IgnoreCase.
			StringBuilder allFilenameMasks = new StringBuilder();
			foreach (AttachmentsFilenamesCollection oneMaskCollection in filenameCollection)
			{
				allFilenameMasks.Append(oneMaskCollection.Collection);
			}

			string[] maskssplitted = allFilenameMasks.ToString().Split(new char[] { ';' });

			//tworzymy maskę
			StringBuilder regexOr = new StringBuilder();
			foreach (string oneMask in maskssplitted)
			{
				if (!string.IsNullOrEmpty(oneMask))
				{
					if (regexOr.Length > 0)
					{
						regexOr.Append("|");
					}

					regexOr.AppendFormat("({0})", Regex.Escape(oneMask.Trim()));
				}
			}

			string regexString = regexOr.ToString();
			// After escaping, '*' becomes "\*" and is replaced by a run of characters other than
			// '$', whitespace, ',' or ';'. The pattern is anchored to the whole file name, so
			// "*.doc" does not match "a.docx".
			regexString = regexString.Replace("\\*", "[^$\\s,;]*");
			// With no masks the pattern stays empty, and an empty Regex matches any file name, so
			// the check returns true.
			if (regexString.Length > 0)
			{
				regexString = "^(?:" + regexString + ")$";
			}

			Regex regex = new Regex(regexString, RegexOptions.IgnoreCase);
			Match m = regex.Match(attach.FileName);
			if (m != null && m.Success)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true if at least one attachment matches, though every attachment is still
		/// checked.
		/// </summary>
		private bool CheckByType(
			Common.EmailAttachment[] allMessageAttachments,
			AttachmentsFilenamesCollectionsArray filenameCollection)
		{
			bool result = false;

			foreach (Common.EmailAttachment attach in allMessageAttachments)
			{
				if (CheckAttachmentType(attach, filenameCollection))
				{
					result = true;
				}
			}

			return result;
		}
	}
}
