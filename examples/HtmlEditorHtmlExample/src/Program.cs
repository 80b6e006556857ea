/*
 * Reads the HTML from the file named by the first argument, or falls back to the built-in sample.
 * It then runs the editor form until it closes. A null SavedHtml means the user never saved, and
 * the program exits with code 1. Otherwise the HTML is written to the file named by the second
 * argument, or printed when no second argument is given.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace HtmlEditorHtmlExample
{
    /// <summary>
    /// Opens the HTML editor on a template file (or a sample); Save &amp; Close writes the edited HTML
    /// to the output file, or prints it.
    /// </summary>
    public static class Program
    {
        private const string SAMPLE = "<html><head></head><body><p>Kind regards,</p><p>The Example Team</p>"
            + "<table width=\"100%\" border=\"1\"><tr><td width=\"50%\">Phone</td><td>+1 555 0100</td></tr></table></body></html>";

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its UI thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // There is no catch, so a missing or unreadable file ends the program with an
            // exception before any window opens.
            string strHtml = args.Length > 0 ? File.ReadAllText(args[0]) : SAMPLE;
            string strOutput = args.Length > 1 ? args[1] : null;
            Application.EnableVisualStyles();
            using (CEditorForm form = new CEditorForm(new CExampleStartupConfig(), strHtml))
            {
                Application.Run(form);
                // SavedHtml is read after Run returns but still inside the using block, so the
                // form has not been disposed yet.
                if (form.SavedHtml == null)
                {
                    Console.WriteLine("Closed without saving.");
                    return 1;
                }
                if (strOutput != null)
                {
                    File.WriteAllText(strOutput, form.SavedHtml);
                    Console.WriteLine("Saved " + strOutput);
                }
                else
                {
                    Console.WriteLine(form.SavedHtml);
                }
            }
            return 0;
        }
    }
}
