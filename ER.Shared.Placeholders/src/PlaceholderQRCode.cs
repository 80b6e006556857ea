/*
 * Describes a QR code image placeholder that keeps the template text, its editable markup, numeric
 * Scale, Version and PhisicalSize settings, and a collection of nested placeholders, all
 * serialized. It is complex and exists only in the HighlyFormatted mail format. Clone copies the
 * strings and numbers, gives the copy a new PlaceholdersCollection built from this one's, and
 * keeps the ID, so the copy's Tag matches.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using C2Common;
using Common;

namespace ER.Shared.Placeholders
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderQRCode : PlaceholderBase
    {
        public override string DisplayName
        {
            get
            {
                return "QR Code image";
            }
        }

        [DataMember]
        public string TemplateContent { get; set; }

        /// <summary>
        /// The template as the editor's QR code dialog edits it: its text and fields as RTF.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public string QRCodeMarkup { get; set; }

        [DataMember]
        public int Scale
        {
            get { return m_scale; }
            set { m_scale = value; }
        }

        [DataMember]
        public int Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        [DataMember]
        public int PhisicalSize
        {
            get { return m_phisicalSize; }
            set { m_phisicalSize = value; }
        }

        [DataMember]
        [Browsable(false)]
        public PlaceholdersCollection PlaceholdersContainer
        {
            get { return this.m_placeholdersContainer; }
            set { this.m_placeholdersContainer = value; }
        }

        /// <summary>
        /// These initializers give an instance built by the constructor scale 2, version 2,
        /// PhisicalSize 200 and an empty collection.
        /// </summary>
        PlaceholdersCollection m_placeholdersContainer = new PlaceholdersCollection();
        int m_scale = 2;
        int m_version = 2;
        int m_phisicalSize = 200;

        public PlaceholderQRCode()
        {
        }
        

        public override IPlaceholderDesc Clone()
        {
            PlaceholderQRCode cln = new PlaceholderQRCode();
            cln.TemplateContent = TemplateContent;
            cln.QRCodeMarkup = QRCodeMarkup;
            cln.Scale = this.Scale;
            cln.Version = this.Version;
            cln.PhisicalSize = this.PhisicalSize;
            // The copy gets its own PlaceholdersCollection object, built from this one's, instead
            // of sharing the same instance.
            cln.PlaceholdersContainer = new PlaceholdersCollection(this.m_placeholdersContainer);
            cln.ID = ID;
            return cln;
        }


        public override bool ExistInFormat(EnumMailFormat format)
        {
            // PlainText, RichText and any other value return false.
            switch (format)
            {
                case EnumMailFormat.HighlyFormatted:
                    return true;
                default:
                    return false;
            }
        }


        [Browsable(false)]
        public override bool IsComplex
        {
            get
            {
                return true;
            }
        }
    }
}
