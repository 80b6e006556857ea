using System.Diagnostics.CodeAnalysis;

using C2HtmlEditor.Common;
using C2Common.Multimethods;
using mshtml;
using Common;
using ER.Shared.Placeholders;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    /// <summary>
    /// Builds the description for a placeholder by choosing a Proceed overload from the runtime
    /// type. The result stays in Result until the next call.
    /// </summary>
    internal class CObjectDescFactoryPlaceholders
    {
        private IHTMLElement m_element = null;
        private ISelectedObjectDesc m_result;

        /// <summary>
        /// Each entry pairs a concrete placeholder type with its overload. A type with no entry
        /// falls to the textual description.
        /// </summary>
        private CMethodsContainer<IPlaceholderDesc> m_methods = new CMethodsContainer<IPlaceholderDesc>();

        //-----------------------------------------------------------------------------------------
        public CObjectDescFactoryPlaceholders()
        {
            // Every lambda calls Proceed with a typed parameter, so overload resolution happens
            // here at compile time. A new placeholder type needs both an entry here and a matching
            // overload below, otherwise it gets the generic textual description.
            m_methods.Add( new CMethodPtr<CPlaceholderSenderProperty, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderRotatingImage, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderRotatingText, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderCounter, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderDateTime, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderMessageAttachmentsFilenames, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderMessageAttachmentsFilenamesAsLinks, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderMessageTime, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderSenderEmailAsLink, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderSenderWebPageAsLink, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderMessageSubject, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderRecipientAddress, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderSendingServerName, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderMessageID, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderUniqueNumber, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderSenderPhoto, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderQRCode, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<CPlaceholderDateTimeGeneric, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
        }

        //-----------------------------------------------------------------------------------------
        public void Proceed(IPlaceholderDesc placeholder, IHTMLElement element)
        {
            // Stored before dispatch because every overload reads the element from this field, not
            // from a parameter.
            m_element = element;
            // When no registered method matches the placeholder's type, the generic textual
            // description is built instead. Result therefore always holds a value after this call.
            if (!m_methods.Invoke(placeholder))
            {
                Proceed(placeholder);
            }
        }
        //-----------------------------------------------------------------------------------------
        public ISelectedObjectDesc Result
        {
            get
            {
                // Holds the result of the last Proceed call, or null if Proceed has never run.
                return m_result;
            }
        }

        //-----------------------------------------------------------------------------------------
        protected void Proceed( IPlaceholderDesc placeholder )
        {
            // Generic fallback: any placeholder is shown as plain text.
            m_result = new CObjectDescPlaceholderTextual( m_element, placeholder );
        }
        protected void Proceed( CPlaceholderSenderPhoto placeholder )
        {
            m_result = new CObjectDescPlaceholderSenderPhoto( m_element, placeholder );
        }
        //-----------------------------------------------------------------------------------------
        protected void Proceed( CPlaceholderSenderEmailAsLink placeholder )
        {
            m_result = new CObjectDescPlaceholderEmailAsLink(m_element, placeholder);
        }
        protected void Proceed( CPlaceholderSenderWebPageAsLink placeholder )
        {
            m_result = new CObjectDescPlaceholderWebPageAsLink(m_element, placeholder);
        }
        protected void Proceed(CPlaceholderSenderProperty placeholder )
        {
            m_result = new CObjectDescPlaceholderSender(m_element, placeholder);
        }
        protected void Proceed(CPlaceholderRotatingImage placeholder )
        {
            m_result = new CObjectDescPlaceholderRotatingImage(m_element, placeholder);
        }
        protected void Proceed(CPlaceholderRotatingText placeholder)
        {
            m_result = new CObjectDescPlaceholderRotatingText(m_element, placeholder);
        }
        protected void Proceed(CPlaceholderCounter placeholder)
        {
            m_result = new CObjectDescPlaceholderCounter(m_element, placeholder);
        }
        protected void Proceed(CPlaceholderDateTime placeholder)
        {
            m_result = new CObjectDescPlaceholderDateTime(m_element, placeholder);
        }
        protected void Proceed(CPlaceholderDateTimeGeneric placeholder)
        {
            m_result = new CObjectDescPlaceholderDateTimeGeneric(m_element, placeholder);
        }
        protected void Proceed(CPlaceholderMessageAttachmentsFilenames placeholder)
        {
            m_result = new CObjectDescPlaceholderMessageAttachmentsNames(m_element, placeholder);
        }
        protected void Proceed(CPlaceholderMessageAttachmentsFilenamesAsLinks placeholder)
        {
            m_result = new CObjectDescPlaceholderMessageAttachmentsAsLinks(m_element, placeholder);
        }
        protected void Proceed(CPlaceholderMessageTime placeholder)
        {
            m_result = new CObjectDescPlaceholderMessageTime(m_element, placeholder);
        }
        protected void Proceed(CPlaceholderMessageSubject placeholder)
        {
            m_result = new CObjectDescPlaceholderMessageSubject(m_element, placeholder);
        }
        protected void Proceed( CPlaceholderRecipientAddress placeholder )
        {
            m_result = new CObjectDescPlaceholderRecipientAddress(m_element, placeholder);
        }
        protected void Proceed( CPlaceholderSendingServerName placeholder )
        {
            m_result = new CObjectDescPlaceholderSendingServerName(m_element, placeholder);
        }
        protected void Proceed( CPlaceholderMessageID placeholder )
        {
            m_result = new CObjectDescPlaceholderMessageID(m_element, placeholder);
        }
        protected void Proceed( CPlaceholderUniqueNumber placeholder )
        {
            m_result = new CObjectDescPlaceholderUniqueNumber(m_element, placeholder);
        }
        protected void Proceed(CPlaceholderQRCode placeholder)
        {
            m_result = new CObjectDescPlaceholderQRCode(m_element, placeholder);
        }
    }
}
