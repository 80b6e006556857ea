/*
 * Turns an editor text field into the description object that a property grid shows for the
 * placeholder inside it. Proceed(TextField) stores the field, parses the field's Name as a
 * placeholder blob, and passes the parsed object to a container of type-keyed method pointers
 * filled in the constructor. The container's entry for that placeholder type routes to the
 * matching protected Proceed overload. That overload builds the description from the stored field
 * and the typed placeholder and stores it where Result reads it. Callers therefore call
 * Proceed(TextField) first and read Result afterwards, on one instance at a time, since both steps
 * go through shared fields.
 */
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
        /// Holds the description built by the last overload that ran, and is null until one runs.
        /// Proceed(TextField) never clears it, so a call whose placeholder reaches no overload
        /// leaves the previous result in place.
        /// </summary>
        C2HtmlEditor.Common.ISelectedObjectDesc m_result =null;

        /// <summary>
        /// The field currently being processed. The overloads read it from here rather than from a
        /// parameter, so it must be assigned before dispatch.
        /// </summary>
        TextField m_textField = null;

        /// <summary>
        /// Dispatch table keyed by concrete placeholder type. Proceed(TextField) reaches the typed
        /// overloads below only through the entries added to this table.
        /// </summary>
        CMethodsContainer<IPlaceholderDesc> m_methods = new CMethodsContainer<IPlaceholderDesc>();

        /// <summary>
        /// Registers one entry for each of the twenty typed overloads below. A new placeholder type
        /// needs both an overload and an entry here, because an overload with no entry is never
        /// reached from Proceed(TextField).
        /// </summary>
        public CObjectDescSourceFactoryPlaceholders() {

            m_methods.Add ( new CMethodPtr<PlaceholderSenderProperty,IPlaceholderDesc>(Proceed));

            m_methods.Add ( new CMethodPtr<
                PlaceholderRotatingImage, 
                IPlaceholderDesc>(Proceed));

            m_methods.Add ( new CMethodPtr<
                PlaceholderRotatingText, 
                IPlaceholderDesc>(Proceed));


            m_methods.Add(new CMethodPtr<PlaceholderRtOpenTag, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderRtCloseTag, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderCounter, IPlaceholderDesc>(Proceed));


            m_methods.Add(new CMethodPtr<PlaceholderDateTime, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderMessageAttachmentsFilenames, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderMessageAttachmentsFilenamesAsLinks, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderMessageTime, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderRecipientAddress, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderMessageSubject, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderSendingServerName, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderMessageID, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderUniqueNumber, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderSenderWebPageAsLink, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderSenderEmailAsLink, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderSenderPhoto, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderQRCode, IPlaceholderDesc>(Proceed));

            m_methods.Add(new CMethodPtr<PlaceholderDateTimeGeneric, IPlaceholderDesc>(Proceed));
        }

        /// <summary>
        /// Entry point for one field: keep the field, rebuild the placeholder from the blob stored
        /// in its Name, then dispatch on the placeholder's runtime type.
        /// </summary>
        public void Proceed(TextField textField) {

            // Assigned before Invoke because the overload that runs during dispatch passes
            // m_textField into the description it creates.
            m_textField = textField;

            string strPlaceholderBlob = textField.Name;

            // The blob in Name is the same string that the description classes write back after an
            // edit, so a field edited earlier parses to its updated placeholder.
            IPlaceholderDesc placeholderDesc = CPlaceholderHelper.PlaceholderFromBlob(strPlaceholderBlob);

            m_methods.Invoke(placeholderDesc );
        }  

        /// <summary>
        /// Read after Proceed(TextField). It returns whatever the last successful dispatch produced
        /// and may still hold an earlier field's description.
        /// </summary>
        public C2HtmlEditor.Common.ISelectedObjectDesc Result {
            get {
                return m_result;
            }
        }

        /// <summary>
        /// The shown description classes keep both the field and this exact placeholder instance.
        /// On a property edit they change the placeholder and then write it back into the field's
        /// Name.
        /// </summary>
        protected void Proceed(PlaceholderSenderProperty placeholder) {

            m_result = new CObjectDescSourcePlaceholderSender(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderSenderPhoto placeholder) {

            m_result = new CObjectDescSourcePlaceholderSenderPhoto(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderRotatingImage placeholder) {

            m_result = new CObjectDescSourcePlaceholderRotatingImage(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderRotatingText placeholder) {

            m_result = new CObjectDescSourcePlaceholderRotatingText(m_textField, placeholder);
        }

        /// <summary>
        /// The open and close tag placeholders get description objects built without the field or
        /// the placeholder, unlike the other overloads.
        /// </summary>
        protected void Proceed(PlaceholderRtOpenTag placeholder) {

            m_result = new C2HtmlEditor.Common.Objects.CObjectDescRtOpenTag();
        }

        protected void Proceed(PlaceholderRtCloseTag placeholder) {

            m_result = new C2HtmlEditor.Common.Objects.CObjectDescRtCloseTag();
        }

        protected void Proceed(PlaceholderCounter placeholder) {

            m_result = new CObjectDescSourcePlaceholderCounter(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderDateTime placeholder) {

            m_result = new CObjectDescSourcePlaceholderDateTime(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderDateTimeGeneric placeholder) {

            m_result = new CObjectDescSourcePlaceholderDateTimeGeneric(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderMessageAttachmentsFilenames placeholder) {

            m_result = new CObjectDescSourcePlaceholderMessageAttachmentsFilenames(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderMessageAttachmentsFilenamesAsLinks placeholder) {

            m_result = new CObjectDescSourcePlaceholderMessageAttachmentsFilenamesAsLinks(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderMessageTime placeholder) {

            m_result = new CObjectDescSourcePlaceholderMessageTime(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderRecipientAddress placeholder) {

            m_result = new CObjectDescSourcePlaceholderRecipientAddress(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderMessageSubject placeholder) {

            m_result = new CObjectDescSourcePlaceholderMessageSubject(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderSendingServerName placeholder) {

            m_result = new CObjectDescSourcePlaceholderSendingServerName(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderMessageID placeholder) {

            m_result = new CObjectDescSourcePlaceholderMessageID(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderUniqueNumber placeholder) {

            m_result = new CObjectDescSourcePlaceholderUniqueNumber(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderSenderWebPageAsLink placeholder) {

            m_result = new CObjectDescSourcePlaceholderSenderWebPageAsLink(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderSenderEmailAsLink placeholder) {

            m_result = new CObjectDescSourcePlaceholderSenderEmailAsLink(m_textField, placeholder);
        }

        protected void Proceed(PlaceholderQRCode placeholder) {

            m_result = new CObjectDescSourcePlaceholderQRCode(m_textField, placeholder);
        }
    }
}
