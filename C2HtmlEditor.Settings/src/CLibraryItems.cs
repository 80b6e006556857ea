/*
 * Keeps a list of library items with at most one entry per display name (compared without regard
 * to case) when filled through Add, and saves or loads that list as a binary file. Load and Store
 * build the file path under the common application data folder with GetConfFilePath and pass it to
 * LoadFromFile or StoreInFile. The file holds two serialized objects in order, a version record
 * and then the item list, so writing and reading must keep that order. Add, Remove, HasItem, the
 * file methods and GetItemsNameList take one shared lock, but the enumerators do not.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Common;

namespace C2HtmlEditor.Settings
{
    [Serializable]
    public class CLibraryItems : IEnumerable<CLibraryItem>
    {
        #region Variables

        //Synchronisator object
        private object m_syncRoot = new object();

        //our collection
        private List<CLibraryItem> m_data = new List<CLibraryItem>();

        #endregion

        #region Methods

        //Add new item
        public void Add(CLibraryItem newItem)
        {
            // An existing item whose name matches ignoring case is replaced, and the new item goes
            // to the end of the list; for example, adding "Legal" while "LEGAL" exists removes
            // "LEGAL" and appends "Legal".
            lock (m_syncRoot)
            {
                //Remove item with same name if exist
                CLibraryItem prevItem = m_data.Find(delegate(CLibraryItem item) { return (String.Compare(item.DisplayName, newItem.DisplayName, true) == 0); });
                if (prevItem != null)
                {
                    m_data.Remove(prevItem);
                }

                //Add new item
                m_data.Add(newItem);
            }
        }

        //Remove item
        public void Remove(CLibraryItem item)
        {
            lock (m_syncRoot)
            {
                // List.Remove matches by Equals, which CLibraryItem does not override, so only
                // that same instance is removed and an absent item leaves the list unchanged.
                m_data.Remove(item);
            }
        }

        //Check if item with given display name exists in the collection
        public bool HasItem(String strItemName)
        {
            lock (m_syncRoot)
            {
                // This enumerates the underlying list under the lock, using the same
                // case-insensitive name rule as Add.
                foreach (CLibraryItem item in this)
                {
                    if (String.Compare(item.DisplayName, strItemName, true) == 0)
                        return true;
                }

                return false;
            }
        }

        //Load items from file
        public void Load(String strProductName)
        {
            // Resolving the path may create the product and Library directories even when no file
            // exists yet.
            String strPath = GetConfFilePath(strProductName);

            LoadFromFile(strPath);
        }

        //Save items to file
        public void Store(String strProductName)
        {
            String strPath = GetConfFilePath(strProductName);

            StoreInFile(strPath);
        }

        //Load items from file
        public void LoadFromFile(String strFilePath)
        {
            lock (m_syncRoot)
            {
                // A missing or zero-length file leaves the current items untouched.
                if (File.Exists(strFilePath))
                {
                    using (FileStream inStream = new FileStream(strFilePath, FileMode.Open, FileAccess.Read))
                    {
                        if (inStream.Length > 0)
                        {
                            BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.File));
                            formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

                            //First try to read version using legacy binder
                            formatter.Binder = new CSerializationLegacyVersionBinder();
                            // The version record is read and discarded, which moves the stream to
                            // the start of the item list.
                            formatter.Deserialize(inStream);

                            //And now try to deserialize with real types
                            formatter.Binder = new CSerializationLegacyBinder();
                            // The loaded list replaces the current items rather than merging with
                            // them, and the as cast stores null if the second object is not a
                            // List<CLibraryItem>.
                            m_data = (formatter.Deserialize(inStream) as List<CLibraryItem>);
                        }
                    }
                }
            }
        }

        //Save items to file
        public void StoreInFile(String strFilePath)
        {
            lock (m_syncRoot)
            {
                // FileMode.Create truncates an existing file, so a save always overwrites the
                // whole library.
                using (FileStream outStream = new FileStream(strFilePath, FileMode.Create, FileAccess.ReadWrite))
                {
                    // The version record is written first, matching the first of the two reads in
                    // LoadFromFile.
                    CSettingsVersion version = new CSettingsVersion(1);
                    IFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.File));
                    formatter.Serialize(outStream, version);
                    formatter.Serialize(outStream, m_data);
                    outStream.Flush();
                    outStream.Close();
                }
            }
        }

        //Get path of the library file, creating its directories if needed
        public string GetConfFilePath(String strProductName)
        {
            //All users path
            String strDirAllUsers = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // For product name P this gives CommonApplicationData\P\Library\ExchangeRules.library,
            // with each missing directory level created in turn.
            String strPath = Path.Combine(strDirAllUsers, strProductName);
            if (!Directory.Exists(strPath))
            {
                try
                {
                    Directory.CreateDirectory(strPath);
                }
                catch (Exception e)
                {
                    // A directory creation failure is rethrown as a general Exception naming the
                    // path, with the original error as its inner exception.
                    throw new Exception(String.Format("Failed to create directory '{0}'", strPath), e);
                }
            }

            strPath = Path.Combine(strPath, "Library");
            if (!Directory.Exists(strPath))
            {
                try
                {
                    Directory.CreateDirectory(strPath);
                }
                catch (Exception e)
                {
                    throw new Exception(String.Format("Failed to create directory '{0}'", strPath), e);
                }
            }

            String strFilePath = Path.Combine(strPath, "ExchangeRules.library");
            return strFilePath;
        }

        public List<String> GetItemsNameList()
        {
            lock (m_syncRoot)
            {
                // The caller gets a new list of the names in current list order, so later changes
                // to the collection do not affect it.
                List<String> itemsNameList = new List<string>();
                foreach (CLibraryItem item in m_data)
                {
                    itemsNameList.Add(item.DisplayName);
                }
                return itemsNameList;
            }
        }

        #endregion

        #region IEnumerable<CLibraryItem> Members

        /// <summary>
        /// The returned list enumerator is not guarded by the lock, and it throws if the list
        /// changes while enumeration is in progress.
        /// </summary>
        public IEnumerator<CLibraryItem> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion
    }
}
