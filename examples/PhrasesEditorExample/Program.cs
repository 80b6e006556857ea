using System;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using C2Common;
using PhrasesEditor;
using Settings.Phrases;

namespace PhrasesEditorExample
{
    /// <summary>
    /// Does the admin program's part: loads a phrases file of the engine's format
    /// (PhrasesDatabase.xml, the settings root's by default), opens the phrase categories window on
    /// it, and on OK stores the window's Data back into the file.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string strPath = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CalneLia Exchange Rules", "PhrasesDatabase.xml");
            string strCategory = args.Length > 1 ? args[1] : string.Empty;
            PhrasesSettings settings = File.Exists(strPath) ? CSerializerString<PhrasesSettings>.DeserializeSafeWcf(File.ReadAllText(strPath)) : new PhrasesSettings();

            Application.EnableVisualStyles();
            using (var window = new CPhrasesMainWindow(settings.Phrases ?? new PhrasesDatabase(), strCategory))
            {
                if (DialogResult.OK != window.ShowDialog())
                {
                    Console.WriteLine("Cancelled: " + strPath + " is unchanged.");
                    return 1;
                }

                settings.Phrases = window.Data;
            }

            settings.TimeStamp = DateTime.Now;
            using (XmlWriter writer = XmlWriter.Create(strPath, new XmlWriterSettings { Indent = true }))
            {
                new DataContractSerializer(typeof(PhrasesSettings)).WriteObject(writer, settings);
            }

            Console.WriteLine("Stored: " + strPath);
            return 0;
        }
    }
}
