/*
 * Describes a rotating text placeholder with a folder path, a file mask defaulting to *.txt, a
 * subfolder search flag, a random or sequential mode and a text formatting value, all serialized.
 * A second constructor lets the caller set the mask. It is complex, appears in the three text mail
 * formats, and Clone copies every setting and the ID.
 */
using System;
using System.Runtime.Serialization;
using C2Common;
using Common;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    [Serializable]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PlaceholderRotatingText : PlaceholderBase
    {
        [Serializable]
        public enum EnumWorkingMode
        {
            modeRandom,
            modeSequential,
        }
        public enum Props
        {
            FolderPath,
            WorkingMode,
            FileMask,
            SearchInSubfolders,
        }

        /// <summary>
        /// Neither constructor sets this field, so it defaults to modeRandom, the zero value.
        /// </summary>
        private EnumWorkingMode m_workingMode;

        private String m_strFolderPath = "";
        private String m_strFileMask = "*.txt";
        Boolean m_bSearchInSubfolders = false;

        public PlaceholderRotatingText()
        {
        }
        /// <summary>
        /// Only the mask is replaced: folder, mode and subfolder flag keep their initializer
        /// values, and a null argument is stored as is.
        /// </summary>
        public PlaceholderRotatingText(string strFileMask)
        {
            this.m_strFileMask = strFileMask;
        }

        public override string DisplayName
        {
            get
            {
                return "Rotating text";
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

        [Browsable(false)]
        public override bool IsComplex
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Copies folder, mask, mode, subfolder flag, Formatting and ID.
        /// </summary>
        public override IPlaceholderDesc Clone()
        {
            PlaceholderRotatingText cln = new PlaceholderRotatingText();
            cln.FolderPath = m_strFolderPath;
            cln.FileMask = m_strFileMask;
            cln.WorkingMode = m_workingMode;
            cln.SearchInSubfolders = m_bSearchInSubfolders;
            // Keeping the ID lets the clone render the same numbered tag, for example {Rotating
            // text 1} when ID is 1.
            cln.ID = ID;
            cln.Formatting = Formatting;
            return cln;
        }

        public override bool ExistInFormat(EnumMailFormat format)
        {
            // Any other format returns false.
            switch (format)
            {
                case EnumMailFormat.HighlyFormatted:
                case EnumMailFormat.PlainText:
                case EnumMailFormat.RichText:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Neither constructor sets this property, so it holds its enum's zero value until it is
        /// assigned or deserialized.
        /// </summary>
        [DataMember]
        public EnumTextualPlaceholderFormatting Formatting { get; set; }
    }
}
