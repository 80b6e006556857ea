/*
 * Picks a mode from the arguments. library load FILE prints each item's name and bottom HTML
 * template. library store FILE NAME... loads FILE, appends one item per name and writes it back.
 * With no arguments the example window opens on a library file in the temp folder; any other
 * arguments print the usage and return 1.
 */
using System;
using System.IO;
using System.Windows.Forms;
using C2HtmlEditor.Settings;

namespace HtmlEditorExample
{
    /// <summary>
    /// Starts the example window, or, with "library store FILE NAME..." or "library load FILE", stores
    /// or lists a template library without a window.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs the main thread in a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // Load needs three arguments, and store needs at least four, so at least one name
            // follows the file; load is tested first, so anything after its file is ignored.
            if (args.Length >= 3 && args[0] == "library" && args[1] == "load")
            {
                CLibraryItems items = new CLibraryItems();
                items.LoadFromFile(args[2]);
                foreach (CLibraryItem item in items)
                {
                    Console.WriteLine("{0}: {1}", item.DisplayName, item.HtmlTemplates.Bottom.TemplateText);
                }
                return 0;
            }
            if (args.Length >= 4 && args[0] == "library" && args[1] == "store")
            {
                CLibraryItems items = new CLibraryItems();
                items.LoadFromFile(args[2]);
                // Each argument from the fourth on becomes one item whose bottom HTML is that name
                // in a paragraph: store f A B adds A and B.
                for (int i = 3; i < args.Length; i++)
                {
                    CLibraryItem item = new CLibraryItem(args[i]);
                    item.HtmlTemplates.Bottom.Visible = true;
                    item.HtmlTemplates.Bottom.TemplateText = "<p>" + args[i] + "</p>";
                    items.Add(item);
                }
                items.StoreInFile(args[2]);
                // The count covers all items in the file after storing, including those loaded
                // before.
                Console.WriteLine("Stored {0} items in {1}", items.GetItemsNameList().Count, args[2]);
                return 0;
            }
            if (args.Length > 0)
            {
                Console.WriteLine("Usage: HtmlEditorExample.exe [library store FILE NAME... | library load FILE]");
                return 1;
            }
            Application.EnableVisualStyles();
            Application.Run(new CExampleForm(Path.Combine(Path.GetTempPath(), "HtmlEditorExample.library")));
            return 0;
        }
    }
}
