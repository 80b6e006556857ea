using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using ER.Engine.Settings;

namespace ER.Converter
{
	/// <summary>
	/// Class used for converting older settings files to the current version
	/// </summary>
	public class CSettingsConverter
	{
		/// <summary>
		/// Delegate method used for logging
		/// Useful when executing convert in dll
		/// </summary>
		public Action<string> LogAction { get; set; }

		//file name for new setting files
		private const string m_strNewSettingsFile = "ExchangeRules.3.xml";
		//folder with setting files
		private string m_strDirectoryWithFiles;
		//list of old files found
		private List<string> m_strOldFiles;
		//dictionary with all version file names
		private readonly Dictionary<string, EnumConvertVersion> m_strOldSettingsFiles =
	new Dictionary<string, EnumConvertVersion>(StringComparer.OrdinalIgnoreCase)
		{
			{ "ExchangeRules.xml",EnumConvertVersion.Pre27},
			{ "ExchangeRules.2.xml",EnumConvertVersion.Ver27}
		};

		#region "constructors"
		/// <summary>
		/// Constructor. Uses %AllUsers%\Application Data\CalneLia Exchange Rules
		/// </summary>
		public CSettingsConverter()
			: this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
										 "CalneLia Exchange Rules"))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="strDirectory">Working directory</param>
		public CSettingsConverter(string strDirectory)
		{
			// Starts empty so OldSettingsExist and ConvertAll work without error when the
			// directory is missing.
			m_strOldFiles = new List<string>();
			m_strDirectoryWithFiles = strDirectory;

			if (Directory.Exists(m_strDirectoryWithFiles))
			{
				// The file list is fixed here; files created after construction are never picked
				// up by ConvertAll.
				m_strOldFiles = FindFiles();
			}
		}
		#endregion
		/// <summary>
		/// Checks if files with older setting versions exist
		/// </summary>
		/// <returns>True if exist</returns>
		public bool OldSettingsExist()
		{
			// Empty strings from folders with nothing to convert were removed in FindFiles, so any
			// entry counts.
			return m_strOldFiles.Count != 0;
		}
        /// <summary>
        /// Method used for converting all found files to the current version
        /// </summary>
        public void ConvertAll()
        {
            foreach (var file in m_strOldFiles)
            {
                // A failure on one file is logged and skipped so the remaining folders are still
                // converted.
                try
                {
                    if (LogAction != null)
                    {
                        LogAction(string.Format("Converting file: {0}.", file));
                    }

                    var fileName = Path.GetFileName(file);
                    // Only names from the version table are converted; FindFileInFolder returns
                    // only those names, so this check always passes for found files.
                    if (m_strOldSettingsFiles.ContainsKey(fileName))
                    {
                        ConvertFile(file, m_strOldSettingsFiles[fileName]);
                    }
                }
                catch (Exception ex)
                {
                    if (LogAction != null)
                    {
                        LogAction(string.Format("Error while converting file: {0}. Error: {1}", file, ex.Message));
                    }
                }
            }
        }
		/// <summary>
		/// Method used for finding old setting files
		/// </summary>
		/// <returns>list of found files</returns>
		private List<string> FindFiles()
		{
			// One entry is added per folder, the root first and then every nested subfolder, at
			// most one old file each.
			List<string> files = new List<string>();
			//use order list, so the newest old file in a folder is found first
			List<string> orderedFiles = new List<string>() { m_strOldSettingsFiles.First(x => x.Value == EnumConvertVersion.Ver27).Key,m_strOldSettingsFiles.First(x => x.Value == EnumConvertVersion.Pre27).Key};
			//find default directory
			files.Add(FindFileInFolder(m_strDirectoryWithFiles, orderedFiles));
			//find files in subfolders
			foreach (var dir in Directory.GetDirectories(m_strDirectoryWithFiles, "*", SearchOption.AllDirectories))
			{
				files.Add(FindFileInFolder(dir, orderedFiles));
			}
            // Folders that already hold the new file or have no old file return an empty string,
            // dropped here.
            files.RemoveAll(x => string.IsNullOrEmpty(x));
			return files;
		}
        /// <summary>
        /// Method used for finding old settings file
        /// </summary>
        /// <param name="strFolder">folder to look in</param>
        /// <param name="orderedList">ordered list of versions names. Used to find the newest file</param>
        /// <returns>path to file</returns>
		private string FindFileInFolder(string strFolder, List<string> orderedList)
		{
			//check if new setting file exists. If so, dont convert
			var newSettingsFile = Path.Combine(strFolder, m_strNewSettingsFile);
			// A folder that already has the new file is skipped entirely, so running the
			// conversion again never overwrites converted settings.
			if (System.IO.File.Exists(newSettingsFile))
			{
				return string.Empty;
			}
			// The 2.7 file is tried before the pre-2.7 one, so when both exist only the 2.7 file
			// is converted.
			foreach (var item in orderedList)
			{
				var settingsFile = Path.Combine(strFolder, item);
				if (System.IO.File.Exists(settingsFile))
				{
					return settingsFile;
				}
			}
			return string.Empty;
		}
        /// <summary>
        /// Method used to convert single settings file
        /// </summary>
        /// <param name="strFileName">full file path</param>
        /// <param name="convVersion">version from which the file will be converted</param>
        private void ConvertFile(string strFileName, EnumConvertVersion convVersion)
        {
            //create list of known types for serialization
            var converter = new RulesSettingsConverter();
            // The deserializer must know the legacy action types of the source version, or the old
            // actions cannot be read.
            IEnumerable<Type> types = converter.GetKnowTypeForConversion(convVersion);
            //create deserializer
            var rulesDeserializer = new DataContractSerializer(typeof(Settings.RulesSettings), types);
            Settings.RulesSettings rulesToConvert = null;
            using (var rDr = new StreamReader(strFileName))
            {
                var reader = XmlReader.Create(rDr);
                // Conversion happens while the reader is still open; the result is stored only
                // after the stream is closed.
                rulesToConvert = rulesDeserializer.ReadObject(reader) as Settings.RulesSettings;
                //convert 
                rulesToConvert = converter.Convert(rulesToConvert, convVersion);
            }
            {
                //generate new file path
                var newPath = GetNewPathToFile(strFileName);
                //store new file

                var loader = new CSettingsLoaderT<Settings.RulesSettings>(newPath);
                // The new file is written beside the old one, which stays in place.
                loader.Store(rulesToConvert);
            }
        }
        /// <summary>
        /// Method used to generate new path to settings file
        /// </summary>
        /// <param name="strOldFile">old file path</param>
        /// <returns>new file path</returns>
        private string GetNewPathToFile(string strOldFile)
        {
            //get folder of old file, and add new path to it
            var folder = Path.GetDirectoryName(strOldFile);
            // For example, a file in a folder named A becomes A\ExchangeRules.3.xml.
            return Path.Combine(folder, m_strNewSettingsFile);
        }
	}
}
