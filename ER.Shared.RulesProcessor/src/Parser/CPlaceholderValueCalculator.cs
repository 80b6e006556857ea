/*
 * Finds the value of each placeholder through a dispatch container. The constructor registers one
 * handler per placeholder type in m_multimethods. Proceed clears m_result, invokes the container,
 * and returns whatever the matching handler stored. Handlers read the CParserContext in m_sParams
 * (sender directory properties, message, services, tenant) and set m_result through SetText,
 * SetLink, or by building a link or image value directly. Counters and rotating-file positions are
 * kept in CServicePlaceholdersState, keyed by tenant. Each call resets and then reads the shared
 * m_result field, so calls on one instance must run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using C2Common;
using C2Common.LogFile;
using C2Common.Multimethods;
using Common;
using ER.Shared.Placeholders;
using QRCoder;

namespace ER.Shared.RulesProcessor.Parser
{
    /// <summary>
    /// Gives each placeholder of ER.Shared.Placeholders its value from the parser context: the sender's directory
    /// properties, the message, the time, files, counters and generated images. Subclasses add or
    /// replace methods in m_multimethods and set m_result.
    /// </summary>
    public class CPlaceholderValueCalculator : IPlaceholderValueCalculator
    {
        /// <summary>
        /// The value of "Original filename": the mark that the attachment remover replaces with
        /// each attachment's name after parsing.
        /// </summary>
        public const string ORIGINAL_FILENAME_MARK = "{7C0E590B-45FC-4a6f-85CF-9975A5A5CBFB}";

        /// <summary>
        /// The directory attribute of each sender property the editor offers, by its display name;
        /// any other name (a schema extension's) is its attribute's own name.
        /// </summary>
        private static readonly Dictionary<string, string> s_ldapNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "First name", "givenName" }, { "Last name", "sn" }, { "Initials", "initials" }, { "Display name", "displayName" },
            { "Description", "description" }, { "Office", "physicalDeliveryOfficeName" }, { "Phone", "telephoneNumber" },
            { "E-mail", "mail" }, { "Web page", "wWWHomePage" }, { "Street", "streetAddress" }, { "P.O. Box", "postOfficeBox" },
            { "City", "l" }, { "State", "st" }, { "Postal code", "postalCode" }, { "Country", "co" }, { "Home phone", "homePhone" },
            { "Pager", "pager" }, { "Mobile", "mobile" }, { "Fax", "facsimileTelephoneNumber" }, { "IP phone", "ipPhone" },
            { "Notes", "info" }, { "Title", "title" }, { "Department", "department" }, { "Company", "company" },
        };

        /// <summary>
        /// Chooses the handler by the runtime type of the placeholder description; subclasses can
        /// register further types here.
        /// </summary>
        protected CMethodsContainer<IPlaceholderDesc> m_multimethods = new CMethodsContainer<IPlaceholderDesc>();
        /// <summary>
        /// Written by the chosen handler during Invoke; it stays null when no handler takes the
        /// placeholder's type.
        /// </summary>
        protected CPlaceholderValue m_result;
        protected CParserContext m_sParams;

        /// <summary>
        /// Runs before any instance reads s_ldapNames, so every calculator sees the extension
        /// attributes as well.
        /// </summary>
        static CPlaceholderValueCalculator()
        {
            // Maps ExchAttr1 to ExchAttr15 onto extensionAttribute1 to extensionAttribute15; for
            // example "ExchAttr3" reads extensionAttribute3, and "exchattr3" does too because the
            // dictionary ignores case.
            for (int i = 1; i <= 15; i++)
            {
                s_ldapNames.Add("ExchAttr" + i, "extensionAttribute" + i);
            }
        }

        /// <summary>
        /// Handlers that need nothing from the placeholder are lambdas; both photo types share
        /// ProceedPhoto.
        /// </summary>
        public CPlaceholderValueCalculator(CParserContext sParams)
        {
            m_sParams = sParams;
            m_multimethods.Add(new CMethodPtr<PlaceholderSenderProperty, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderDateTime, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderDateTimeGeneric, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderMessageTime, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderMessageSubject, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderMessageID, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderOriginalSender, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderOriginalRecipient, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderOriginalSubject, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderRecipientAddress, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderRecipientShort, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderMessageAttachmentFilename, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderMessageAttachmentsFilenames, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderMessageAttachmentsFilenamesAsLinks, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderSenderEmailAsLink, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderSenderWebPageAsLink, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderSenderWebPageWithHttp, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderSenderPhoto, IPlaceholderDesc>(placeholder => ProceedPhoto()));
            m_multimethods.Add(new CMethodPtr<PlaceholderSenderPhotoComplex, IPlaceholderDesc>(placeholder => ProceedPhoto()));
            m_multimethods.Add(new CMethodPtr<PlaceholderCounter, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderUniqueNumber, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderRotatingText, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderRotatingImage, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderQRCode, IPlaceholderDesc>(Proceed));
            // Remove-text open and close tags produce empty text, so the tags themselves leave
            // nothing in the output.
            m_multimethods.Add(new CMethodPtr<PlaceholderRtOpenTag, IPlaceholderDesc>(placeholder => SetText(string.Empty)));
            m_multimethods.Add(new CMethodPtr<PlaceholderRtCloseTag, IPlaceholderDesc>(placeholder => SetText(string.Empty)));
            m_multimethods.Add(new CMethodPtr<PlaceholderSendingServerName, IPlaceholderDesc>(Proceed));
            m_multimethods.Add(new CMethodPtr<PlaceholderUnsubscribeLink, IPlaceholderDesc>(Proceed));
        }

        /// <summary>
        /// The placeholder's value; null when no method takes its type.
        /// </summary>
        public CPlaceholderValue Proceed(IPlaceholderDesc placeholder)
        {
            // Cleared first so an unhandled placeholder returns null rather than the previous
            // call's value.
            m_result = null;
            m_multimethods.Invoke(placeholder);
            return m_result;
        }

        private void Proceed(PlaceholderSenderProperty placeholder)
        {
            // Looks the value up first and then applies upper or lower case through Format.
            SetText(GetSenderProperty(placeholder.PropertyName), placeholder.Formatting);
        }

        private void Proceed(PlaceholderDateTime placeholder)
        {
            // The placeholder's format string is applied with the current culture, so month and
            // day names follow the server's culture.
            SetText(C2DateTime.Now.ToString(placeholder.Format, CultureInfo.CurrentCulture));
        }

        private void Proceed(PlaceholderDateTimeGeneric placeholder)
        {
            SetText(C2DateTime.Now.ToString(placeholder.Format, CultureInfo.CurrentCulture));
        }

        private void Proceed(PlaceholderMessageTime placeholder)
        {
            // Uses the message's own time, not the time of processing.
            SetText(m_sParams.Message.MessageTime.ToString(placeholder.Format, CultureInfo.CurrentCulture));
        }

        private void Proceed(PlaceholderMessageSubject placeholder)
        {
            SetText(m_sParams.Message.Subject, placeholder.Formatting);
        }

        private void Proceed(PlaceholderMessageID placeholder)
        {
            SetText(m_sParams.Message.MessageID, placeholder.Formatting);
        }

        private void Proceed(PlaceholderOriginalSender placeholder)
        {
            // No Formatting is applied here, unlike the subject placeholders.
            SetText(m_sParams.Message.Sender.Address.SmtpAddress);
        }

        /// <summary>
        /// The To field as the sender wrote it; the recipients when the message has none.
        /// </summary>
        private void Proceed(PlaceholderOriginalRecipient placeholder)
        {
            // A missing AddressFields object is treated like an empty To field.
            string strTo = m_sParams.Message.AddressFields == null ? null : m_sParams.Message.AddressFields.To;
            // For example, a To field of "a; ;b" gives "a; b": parts are trimmed and empty parts
            // dropped. An empty To field falls back to the recipients' SMTP addresses.
            IEnumerable<string> addresses = string.IsNullOrEmpty(strTo)
                ? m_sParams.Message.Recipients.Select(x => x.Address.SmtpAddress)
                : strTo.Split(';').Select(x => x.Trim()).Where(x => x.Length > 0);
            SetText(string.Join("; ", addresses));
        }

        private void Proceed(PlaceholderOriginalSubject placeholder)
        {
            SetText(m_sParams.Message.Subject, placeholder.Formatting);
        }

        private void Proceed(PlaceholderRecipientAddress placeholder)
        {
            SetText(string.Join("; ", m_sParams.Message.Recipients.Select(x => x.Address.SmtpAddress)), placeholder.Formatting);
        }

        /// <summary>
        /// Each recipient's address without its domain.
        /// </summary>
        private void Proceed(PlaceholderRecipientShort placeholder)
        {
            // Keeps the part before the first '@'; an address without '@' is kept whole.
            SetText(string.Join("; ", m_sParams.Message.Recipients.Select(x => x.Address.SmtpAddress.Split('@')[0])), placeholder.Formatting);
        }

        private void Proceed(PlaceholderMessageAttachmentFilename placeholder)
        {
            // No Formatting is applied: upper case would change the lowercase letters inside the
            // mark, and the later replacement would then not find it.
            SetText(ORIGINAL_FILENAME_MARK);
        }

        private void Proceed(PlaceholderMessageAttachmentsFilenames placeholder)
        {
            // OnlyName uses FileName, OnlyPath uses the directory of FilePath (for C:\Saved\a.pdf,
            // C:\Saved), and any other mode uses the full FilePath.
            IEnumerable<string> names = GetProcessedAttachments().Select(x =>
                placeholder.Mode == PlaceholderMessageAttachmentsFilenames.EnumMode.OnlyName ? x.FileName
                : placeholder.Mode == PlaceholderMessageAttachmentsFilenames.EnumMode.OnlyPath ? Path.GetDirectoryName(x.FilePath)
                : x.FilePath);
            // An attachment list that is null gives empty text, through GetProcessedAttachments.
            SetText(string.Join(", ", names), placeholder.Formatting);
        }

        /// <summary>
        /// Each saved attachment as a link to its file, shown by its name.
        /// </summary>
        private void Proceed(PlaceholderMessageAttachmentsFilenamesAsLinks placeholder)
        {
            m_result = new CPlaceholderValueLinks(GetProcessedAttachments().Where(x => !string.IsNullOrEmpty(x.FilePath))
                .Select(x => new KeyValuePair<string, string>(new Uri(x.FilePath).AbsoluteUri, Format(x.FileName, placeholder.Formatting))));
        }

        private void Proceed(PlaceholderSenderEmailAsLink placeholder)
        {
            // The directory's mail attribute comes first; the message's sender address is the
            // fallback when it is empty.
            string strMail = GetSenderProperty("E-mail");
            if (strMail.Length == 0)
            {
                strMail = m_sParams.Message.Sender.Address.SmtpAddress ?? string.Empty;
            }
            // When both are empty the address is null, so the value has no links and counts as
            // empty.
            SetLink(strMail.Length == 0 ? null : "mailto:" + strMail, Format(strMail, placeholder.Formatting));
        }

        private void Proceed(PlaceholderSenderWebPageAsLink placeholder)
        {
            string strPage = GetSenderProperty("Web page");
            SetLink(strPage.Length == 0 ? null : WithHttp(strPage), Format(strPage, placeholder.Formatting));
        }

        private void Proceed(PlaceholderSenderWebPageWithHttp placeholder)
        {
            string strPage = GetSenderProperty("Web page");
            SetText(strPage.Length == 0 ? strPage : WithHttp(strPage));
        }

        /// <summary>
        /// The sender's thumbnailPhoto; empty when the directory has none.
        /// </summary>
        private void ProceedPhoto()
        {
            object[] values;
            // Only the first value of the attribute is used; a value that is not a byte array
            // gives no photo.
            byte[] photo = m_sParams.SenderProperties != null && m_sParams.SenderProperties.TryGetValue("thumbnailPhoto", out values) && values.Length > 0
                ? values[0] as byte[] : null;
            // The name's extension comes from the bytes, so parsers that use it pick a matching
            // image type. A null photo still gets ".jpg" but makes an empty value, which renders
            // as nothing.
            m_result = new CPlaceholderValueImage("photo" + GetImageExtension(photo), photo, 0);
        }

        /// <summary>
        /// Counters are kept per tenant and counter ID.
        /// </summary>
        private void Proceed(PlaceholderCounter placeholder)
        {
            // For example, tenant "t1" and counter 5 give the key "t1|5"; without an organization
            // context the key is "|5".
            string strKey = (m_sParams.OrganizationContext == null ? null : m_sParams.OrganizationContext.Tenant) + "|" + placeholder.ID;
            // Formatted with the invariant culture, so the number has no group separators.
            SetText(GetState().NextCounterValue(strKey, placeholder.ResetMode, C2DateTime.Now).ToString(CultureInfo.InvariantCulture));
        }

        private void Proceed(PlaceholderUniqueNumber placeholder)
        {
            // The seed is the clock's ticks truncated to int, so it changes with each call.
            SetText(CUniqueCounterGenerator.Proceed(new Random((int)C2DateTime.Now.Ticks).Next()), placeholder.Formatting);
        }

        private void Proceed(PlaceholderRotatingText placeholder)
        {
            string strFile = PickFile(placeholder.FolderPath, placeholder.FileMask, placeholder.SearchInSubfolders,
                placeholder.WorkingMode == PlaceholderRotatingText.EnumWorkingMode.modeSequential);
            // The whole chosen file becomes the text; with no file found the value is empty.
            SetText(strFile == null ? string.Empty : File.ReadAllText(strFile), placeholder.Formatting);
        }

        private void Proceed(PlaceholderRotatingImage placeholder)
        {
            string strFile = PickFile(placeholder.FolderPath, placeholder.FileMask, placeholder.SearchInSubfolders,
                placeholder.WorkingMode == PlaceholderRotatingImage.EnumWorkingMode.modeSequential);
            // With no file found the value is an empty image, which renders as nothing.
            m_result = strFile == null ? new CPlaceholderValueImage(null, null, 0) : new CPlaceholderValueImage(Path.GetFileName(strFile), File.ReadAllBytes(strFile), 0);
        }

        /// <summary>
        /// The template text, its own placeholders filled, encoded at the placeholder's version
        /// with Scale pixels a module, shown PhisicalSize pixels wide.
        /// </summary>
        private void Proceed(PlaceholderQRCode placeholder)
        {
            // An empty collection, not null, is passed when the QR placeholder has none, since a
            // null collection makes every {Name} a sender property.
            CParserPureText parser = new CParserPureText();
            parser.Proceed(placeholder.TemplateContent, new CParserContext(m_sParams.SenderProperties, m_sParams.PropertyNames, m_sParams.Message,
                m_sParams.Log, m_sParams.Services, placeholder.PlaceholdersContainer ?? new PlaceholdersCollection(), m_sParams.OrganizationContext));

            // Error correction level L; a version of 0 or less passes -1, which lets QRCoder
            // choose the smallest version that fits.
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(parser.Result, QRCodeGenerator.ECCLevel.L, false, false, QRCodeGenerator.EciMode.Default,
                       placeholder.Version > 0 ? placeholder.Version : -1))
            {
                // A Scale below 1 is raised to 1 pixel per module; PhisicalSize becomes the shown
                // width, where 0 keeps the image's own width.
                m_result = new CPlaceholderValueImage("qrcode.png", new PngByteQRCode(data).GetGraphic(Math.Max(1, placeholder.Scale)), placeholder.PhisicalSize);
            }
        }

        private void Proceed(PlaceholderSendingServerName placeholder)
        {
            // The name of the machine running this process.
            SetText(Environment.MachineName, placeholder.Formatting);
        }

        /// <summary>
        /// A mail to the sender asking to take the recipients off the sender's mailings.
        /// </summary>
        private void Proceed(PlaceholderUnsubscribeLink placeholder)
        {
            // For recipients a and b the subject is "Unsubscribe a;b", percent-encoded so the
            // space and the semicolon are safe in the mailto address.
            string strRecipients = string.Join(";", m_sParams.Message.Recipients.Select(x => x.Address.SmtpAddress));
            SetLink("mailto:" + m_sParams.Message.Sender.Address.SmtpAddress + "?subject=" + Uri.EscapeDataString("Unsubscribe " + strRecipients), "Unsubscribe");
        }

        /// <summary>
        /// Null becomes empty text before formatting, so the value counts as empty and remove-text
        /// tags around it take effect.
        /// </summary>
        protected void SetText(string strValue, EnumTextualPlaceholderFormatting formatting = EnumTextualPlaceholderFormatting.None)
        {
            m_result = new CPlaceholderValueString(Format(strValue ?? string.Empty, formatting), EnumPlaceholderValueFormat.Text);
        }

        private void SetLink(string strAddress, string strText)
        {
            // A null address gives an empty link list rather than a link with no address.
            m_result = new CPlaceholderValueLinks(strAddress == null ? new KeyValuePair<string, string>[0] : new[] { new KeyValuePair<string, string>(strAddress, strText) });
        }

        protected static string Format(string strValue, EnumTextualPlaceholderFormatting formatting)
        {
            // Case changes use the current culture; None or any other value returns the text
            // unchanged.
            switch (formatting)
            {
                case EnumTextualPlaceholderFormatting.UpperCase:
                    return strValue.ToUpper(CultureInfo.CurrentCulture);
                case EnumTextualPlaceholderFormatting.LowerCase:
                    return strValue.ToLower(CultureInfo.CurrentCulture);
                default:
                    return strValue;
            }
        }

        /// <summary>
        /// The sender's property by its display name (or attribute name); empty when the sender
        /// or the property is unknown.
        /// </summary>
        private string GetSenderProperty(string strName)
        {
            // Display names from s_ldapNames are translated; any other name is used as the
            // attribute name.
            string strLdapName;
            if (!s_ldapNames.TryGetValue(strName, out strLdapName))
            {
                strLdapName = strName;
            }
            // Only logs, at Detailed level, when the users cache does not load the attribute; the
            // lookup still runs and then usually gives empty text.
            if (m_sParams.PropertyNames != null && !m_sParams.PropertyNames.Names.Contains(strLdapName, StringComparer.OrdinalIgnoreCase) && m_sParams.Log != null)
            {
                m_sParams.Log.LogInfoMessage(string.Format("Placeholder {0}: the users cache does not read the attribute {1}.", strName, strLdapName),
                    EnumC2LogFileLevel.Detailed);
            }
            // Both a missing property collection and a missing attribute give empty text, never
            // null.
            return (m_sParams.SenderProperties == null ? null : m_sParams.SenderProperties.GetValue(strLdapName)) ?? string.Empty;
        }

        private IEnumerable<IProcessedAttachment> GetProcessedAttachments()
        {
            // Null attachments become an empty sequence, so the callers can join and filter
            // without checks.
            return m_sParams.Message.ProcessedAttachments ?? Enumerable.Empty<IProcessedAttachment>();
        }

        private CServicePlaceholdersState GetState()
        {
            // The state service is shared across calls, so counters and rotation positions persist
            // between messages.
            return m_sParams.Services.GetService<CServicePlaceholdersState>();
        }

        /// <summary>
        /// One of the folder's files matching the masks (separated by ';'), in name order: the next
        /// in turn or one at random; null when there is none.
        /// </summary>
        private string PickFile(string strFolder, string strMasks, bool bSubfolders, bool bSequential)
        {
            // A missing or empty folder setting gives no file instead of an exception from the
            // directory search.
            if (string.IsNullOrEmpty(strFolder) || !Directory.Exists(strFolder))
            {
                return null;
            }
            SearchOption option = bSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            // Files found by overlapping masks (for example "*.txt;a*.txt") appear once.
            // Case-insensitive name order keeps positions stable between calls; an empty mask
            // setting falls back to "*".
            List<string> files = (strMasks ?? "*").Split(';').Select(x => x.Trim()).Where(x => x.Length > 0)
                .SelectMany(mask => Directory.GetFiles(strFolder, mask, option)).Distinct()
                .OrderBy(x => x, StringComparer.OrdinalIgnoreCase).ToList();
            if (files.Count == 0)
            {
                return null;
            }
            // The tenant, folder, masks and subfolder flag form the key, so each combination of
            // settings keeps its own position.
            string strKey = string.Join("|", m_sParams.OrganizationContext == null ? null : m_sParams.OrganizationContext.Tenant, strFolder, strMasks, bSubfolders);
            // Sequential mode takes the next stored position for this key; random mode picks an
            // index below files.Count.
            return files[bSequential ? GetState().NextPosition(strKey, files.Count) : GetState().RandomPosition(files.Count)];
        }

        private static string WithHttp(string strAddress)
        {
            // Any address that already contains a scheme separator is kept as it is.
            return strAddress.IndexOf("://", StringComparison.Ordinal) >= 0 ? strAddress : "http://" + strAddress;
        }

        private static string GetImageExtension(byte[] image)
        {
            // PNG is recognized by its four signature bytes, GIF by its first three; anything
            // else, null included, is treated as JPEG.
            if (image != null && image.Length > 3 && image[0] == 0x89 && image[1] == 'P' && image[2] == 'N' && image[3] == 'G')
            {
                return ".png";
            }
            if (image != null && image.Length > 2 && image[0] == 'G' && image[1] == 'I' && image[2] == 'F')
            {
                return ".gif";
            }
            return ".jpg";
        }
    }
}
