/*
 * Picks the property-grid description that matches the runtime type of a placeholder found in the
 * editor's HTML. The constructor registers one handler per supported placeholder type in a
 * multimethod container. The public Proceed stores the HTML element and asks the container to
 * dispatch on the placeholder; if the container reports no match, it falls back to a plain textual
 * description. Each handler builds its description from the stored element and writes it to one
 * result field, which the caller reads through Result after Proceed returns. Element and result
 * are instance fields, so each call overwrites what the previous call left.
 */
using System.Diagnostics.CodeAnalysis;

using C2HtmlEditor.Common;
using C2Common.Multimethods;
using mshtml;
using Common;
using ER.Shared.Placeholders;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    internal class CObjectDescFactoryPlaceholders
    {
        /// <summary>
        /// Read by every handler when it builds its description.
        /// </summary>
        private IHTMLElement m_element = null;
        /// <summary>
        /// Null until the first Proceed call; after that it holds the description built by the most
        /// recent call.
        /// </summary>
        private ISelectedObjectDesc m_result;

        /// <summary>
        /// Maps placeholder runtime types to handlers that all accept the common IPlaceholderDesc
        /// interface.
        /// </summary>
        private CMethodsContainer<IPlaceholderDesc> m_methods = new CMethodsContainer<IPlaceholderDesc>();

        //-----------------------------------------------------------------------------------------
        public CObjectDescFactoryPlaceholders()
        {
            // Overload resolution inside each lambda happens at compile time, on the lambda
            // parameter's type as given by the CMethodPtr type arguments. That is how each
            // registration reaches its type-specific Proceed below rather than the
            // IPlaceholderDesc fallback. A new placeholder type needs both a registration here and
            // a matching overload below; a registration without an overload would bind to the
            // fallback.
            m_methods.Add( new CMethodPtr<PlaceholderSenderProperty, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderRotatingImage, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderRotatingText, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderCounter, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderDateTime, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderMessageAttachmentsFilenames, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderMessageAttachmentsFilenamesAsLinks, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderMessageTime, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderSenderEmailAsLink, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderSenderWebPageAsLink, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderMessageSubject, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderRecipientAddress, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderSendingServerName, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderMessageID, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderUniqueNumber, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderSenderPhoto, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderQRCode, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
            m_methods.Add( new CMethodPtr<PlaceholderDateTimeGeneric, IPlaceholderDesc>( placeholder => Proceed( placeholder ) ) );
        }

        //-----------------------------------------------------------------------------------------
        public void Proceed(IPlaceholderDesc placeholder, IHTMLElement element)
        {
            // Must be set before Invoke, because the handlers it dispatches to read m_element.
            m_element = element;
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
                return m_result;
            }
        }

        //-----------------------------------------------------------------------------------------
        protected void Proceed( IPlaceholderDesc placeholder )
        {
            m_result = new CObjectDescPlaceholderTextual( m_element, placeholder );
        }
        /// <summary>
        /// Each overload from here on is reached through its registration in the constructor; it
        /// pairs one placeholder type with its description class and stores the result.
        /// </summary>
        protected void Proceed( PlaceholderSenderPhoto placeholder )
        {
            m_result = new CObjectDescPlaceholderSenderPhoto( m_element, placeholder );
        }
        //-----------------------------------------------------------------------------------------
        protected void Proceed( PlaceholderSenderEmailAsLink placeholder )
        {
            m_result = new CObjectDescPlaceholderEmailAsLink(m_element, placeholder);
        }
        protected void Proceed( PlaceholderSenderWebPageAsLink placeholder )
        {
            m_result = new CObjectDescPlaceholderWebPageAsLink(m_element, placeholder);
        }
        protected void Proceed(PlaceholderSenderProperty placeholder )
        {
            m_result = new CObjectDescPlaceholderSender(m_element, placeholder);
        }
        protected void Proceed(PlaceholderRotatingImage placeholder )
        {
            m_result = new CObjectDescPlaceholderRotatingImage(m_element, placeholder);
        }
        protected void Proceed(PlaceholderRotatingText placeholder)
        {
            m_result = new CObjectDescPlaceholderRotatingText(m_element, placeholder);
        }
        protected void Proceed(PlaceholderCounter placeholder)
        {
            m_result = new CObjectDescPlaceholderCounter(m_element, placeholder);
        }
        protected void Proceed(PlaceholderDateTime placeholder)
        {
            m_result = new CObjectDescPlaceholderDateTime(m_element, placeholder);
        }
        /// <summary>
        /// PlaceholderDateTimeGeneric has its own registration and description class, separate from
        /// PlaceholderDateTime.
        /// </summary>
        protected void Proceed(PlaceholderDateTimeGeneric placeholder)
        {
            m_result = new CObjectDescPlaceholderDateTimeGeneric(m_element, placeholder);
        }
        protected void Proceed(PlaceholderMessageAttachmentsFilenames placeholder)
        {
            m_result = new CObjectDescPlaceholderMessageAttachmentsNames(m_element, placeholder);
        }
        protected void Proceed(PlaceholderMessageAttachmentsFilenamesAsLinks placeholder)
        {
            m_result = new CObjectDescPlaceholderMessageAttachmentsAsLinks(m_element, placeholder);
        }
        protected void Proceed(PlaceholderMessageTime placeholder)
        {
            m_result = new CObjectDescPlaceholderMessageTime(m_element, placeholder);
        }
        protected void Proceed(PlaceholderMessageSubject placeholder)
        {
            m_result = new CObjectDescPlaceholderMessageSubject(m_element, placeholder);
        }
        protected void Proceed( PlaceholderRecipientAddress placeholder )
        {
            m_result = new CObjectDescPlaceholderRecipientAddress(m_element, placeholder);
        }
        protected void Proceed( PlaceholderSendingServerName placeholder )
        {
            m_result = new CObjectDescPlaceholderSendingServerName(m_element, placeholder);
        }
        protected void Proceed( PlaceholderMessageID placeholder )
        {
            m_result = new CObjectDescPlaceholderMessageID(m_element, placeholder);
        }
        protected void Proceed( PlaceholderUniqueNumber placeholder )
        {
            m_result = new CObjectDescPlaceholderUniqueNumber(m_element, placeholder);
        }
        protected void Proceed(PlaceholderQRCode placeholder)
        {
            m_result = new CObjectDescPlaceholderQRCode(m_element, placeholder);
        }
    }
}
