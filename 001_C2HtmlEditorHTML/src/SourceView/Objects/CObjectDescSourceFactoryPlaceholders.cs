using C2Common.Multimethods;
using ER.Shared.Placeholders;
using ER.Shared.Placeholders.Utils;
using TXTextControl;
using Common;

namespace C2HtmlEditor.HTML.SourceView.Objects {
    /// <summary>
    /// Creates ISelectedObeject instances for placeholders.
    /// </summary>
    class CObjectDescSourceFactoryPlaceholders {

        /// <summary>
        /// Holds the description built by the last Proceed call. Each handler overwrites it, so a
        /// placeholder type with no registered handler leaves the previous field's result in place.
        /// </summary>
        C2HtmlEditor.Common.ISelectedObjectDesc m_result =null;

        /// <summary>
        /// Set before dispatch, because the typed handlers take only the placeholder and read the
        /// field from here.
        /// </summary>
        TextField m_textField = null;

        /// <summary>
        /// Dispatches on the runtime type of the parsed placeholder to the matching protected
        /// Proceed overload.
        /// </summary>
        CMethodsContainer<IPlaceholderDesc> m_methods = new CMethodsContainer<IPlaceholderDesc>();

        public CObjectDescSourceFactoryPlaceholders() {

            // Each registration pairs one concrete placeholder type with its overload. A new
            // placeholder type needs both an entry here and an overload below, or the field gets
            // no description of its own.
            m_methods.Add ( new CMethodPtr<CPlaceholderSenderProperty,IPlaceholderDesc>(Proceed));

            m_methods.Add ( new CMethodPtr<
                CPlaceholderRotatingImage, 
                IPlaceholderDesc>(Proceed));

            m_methods.Add ( new CMethodPtr<
                CPlaceholderRotatingText, 
                IPlaceholderDesc>(Proceed));


            m_methods.Add(new CMethodPtr<CPlaceholderRtOpenTag, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderRtCloseTag, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderCounter, IPlaceholderDesc>(Proceed));


            m_methods.Add(new CMethodPtr<CPlaceholderDateTime, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderMessageAttachmentsFilenames, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderMessageAttachmentsFilenamesAsLinks, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderMessageTime, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderRecipientAddress, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderMessageSubject, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderSendingServerName, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderMessageID, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderUniqueNumber, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderSenderWebPageAsLink, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderSenderEmailAsLink, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderSenderPhoto, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderQRCode, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<CPlaceholderDateTimeGeneric, IPlaceholderDesc>(Proceed));
        }

        /// <summary>
        /// Entry point. The field's Name carries the serialized placeholder definition, which is
        /// parsed and then routed by type. Read Result afterwards.
        /// </summary>
        public void Proceed(TextField textField) {

            // This must come before Invoke, since every handler passes m_textField to the
            // description it builds.
            m_textField = textField;

            string strPlaceholderBlob = textField.Name;

            IPlaceholderDesc placeholderDesc = CPlaceholderHelper.PlaceholderFromBlob(strPlaceholderBlob);

            m_methods.Invoke(placeholderDesc );
        }  

        /// <summary>
        /// Returns the description from the most recent Proceed call. It is null until the first
        /// call that matches a registered type.
        /// </summary>
        public C2HtmlEditor.Common.ISelectedObjectDesc Result {
            get {
                return m_result;
            }
        }

        protected void Proceed(CPlaceholderSenderProperty placeholder) {

            m_result = new CObjectDescSourcePlaceholderSender(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderSenderPhoto placeholder) {

            m_result = new CObjectDescSourcePlaceholderSenderPhoto(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderRotatingImage placeholder) {

            m_result = new CObjectDescSourcePlaceholderRotatingImage(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderRotatingText placeholder) {

            m_result = new CObjectDescSourcePlaceholderRotatingText(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderRtOpenTag placeholder) {

            // The open and close tags carry no editable state, so they get descriptions that are
            // not tied to the field.
            m_result = new C2HtmlEditor.Common.Objects.CObjectDescRtOpenTag();
        }

        protected void Proceed(CPlaceholderRtCloseTag placeholder) {

            m_result = new C2HtmlEditor.Common.Objects.CObjectDescRtCloseTag();
        }

        protected void Proceed(CPlaceholderCounter placeholder) {

            m_result = new CObjectDescSourcePlaceholderCounter(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderDateTime placeholder) {

            m_result = new CObjectDescSourcePlaceholderDateTime(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderDateTimeGeneric placeholder) {

            m_result = new CObjectDescSourcePlaceholderDateTimeGeneric(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderMessageAttachmentsFilenames placeholder) {

            m_result = new CObjectDescSourcePlaceholderMessageAttachmentsFilenames(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderMessageAttachmentsFilenamesAsLinks placeholder) {

            m_result = new CObjectDescSourcePlaceholderMessageAttachmentsFilenamesAsLinks(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderMessageTime placeholder) {

            m_result = new CObjectDescSourcePlaceholderMessageTime(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderRecipientAddress placeholder) {

            m_result = new CObjectDescSourcePlaceholderRecipientAddress(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderMessageSubject placeholder) {

            m_result = new CObjectDescSourcePlaceholderMessageSubject(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderSendingServerName placeholder) {

            m_result = new CObjectDescSourcePlaceholderSendingServerName(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderMessageID placeholder) {

            m_result = new CObjectDescSourcePlaceholderMessageID(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderUniqueNumber placeholder) {

            m_result = new CObjectDescSourcePlaceholderUniqueNumber(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderSenderWebPageAsLink placeholder) {

            m_result = new CObjectDescSourcePlaceholderSenderWebPageAsLink(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderSenderEmailAsLink placeholder) {

            m_result = new CObjectDescSourcePlaceholderSenderEmailAsLink(m_textField, placeholder);
        }

        protected void Proceed(CPlaceholderQRCode placeholder) {

            m_result = new CObjectDescSourcePlaceholderQRCode(m_textField, placeholder);
        }
    }
}
