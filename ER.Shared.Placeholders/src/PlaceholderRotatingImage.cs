/*
 * Describes a rotating image placeholder configured by a folder path, a semicolon-separated list
 * of image file masks, a subfolder search flag and a random or sequential mode, all serialized. It
 * is complex and appears only in the HighlyFormatted and RichText formats, not plain text. Clone
 * copies all four settings and the ID.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using C2Common;
using Common;

namespace ER.Shared.Placeholders
{
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderRotatingImage : PlaceholderBase
    {
        [Serializable]
        public enum EnumWorkingMode
        {
            modeRandom,
            modeSequential,
        }

        /// <summary>
        /// This field has no initializer, so the mode defaults to modeRandom, the enum's zero
        /// value.
        /// </summary>
        private EnumWorkingMode m_workingMode;

        private String m_strFolderPath = "";
        /// <summary>
        /// The default mask lists common image extensions separated by semicolons, while FolderPath
        /// starts as an empty string.
        /// </summary>
        private String m_strFileMask = "*.jpg; *.jpeg; *.jpe; *.jfif; *.gif; *.png; *.bmp; *.dib";
        bool m_bSearchInSubfolders = false;

        public enum Props
        {
            FolderPath,
            WorkingMode,
            FileMask,
            SearchInSubfolders,
        }

        public PlaceholderRotatingImage()
        {
        }



        public override string DisplayName
        {
            get
            {
                return "Rotating image";
            }
        }

        [DataMember]
        public String FolderPath
        {
            get { return m_strFolderPath; }
            set { m_strFolderPath = value; }
        }

        [DataMember]
        public EnumWorkingMode WorkingMode
        {
            get { return m_workingMode; }
            set { m_workingMode = value; }
        }

        [DataMember]
        public String FileMask
        {
            get { return m_strFileMask; }
            set { m_strFileMask = value; }
        }
        [DataMember]
        public Boolean SearchInSubfolders
        {
            get { return m_bSearchInSubfolders; }
            set { m_bSearchInSubfolders = value;}
        }

        public override IPlaceholderDesc Clone()
        {
            PlaceholderRotatingImage cln = new PlaceholderRotatingImage();
            cln.FolderPath = m_strFolderPath;
            cln.FileMask = m_strFileMask;
            cln.WorkingMode = m_workingMode;
            cln.SearchInSubfolders = m_bSearchInSubfolders;
            // Copying the ID keeps the clone's Tag numbered, for example {Rotating image 4} for ID
            // 4.
            cln.ID = ID;
            return cln;
        }

        public override bool ExistInFormat(EnumMailFormat format)
        {
            // PlainText and any other value return false, so this placeholder is not offered for
            // plain text mail.
            switch (format)
            {
                case EnumMailFormat.HighlyFormatted:
                case EnumMailFormat.RichText:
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
