/*
 * Collection of images that can be filled from disk. Add(path) cleans the file name down to ASCII
 * without spaces or quotes, makes it unique ignoring case, then reads the file's bytes into a new
 * image. The static ASCII encoding, set up once, drops every character it cannot represent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;
using System.Linq;
using System.Text;

namespace ER.Shared.Settings.Disclaimers
{
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class CompositionImages : IEnumerable<CompositionImage>
    {
        /// <summary>
        /// Adds as given, with no check for a duplicate name.
        /// </summary>
        public void Add(CompositionImage item)
        {
            m_items.Add(item);
        }

        public CompositionImage Add(string strFilePath)
        {
            string fileName = Path.GetFileName(strFilePath);
            fileName = fileName.Replace(" ", string.Empty).Replace("'", string.Empty).Replace("\"", string.Empty);
            fileName = ConvertFileName(fileName);

            // The base name is taken once, so suffixes replace rather than pile up: with
            // "logo.png" and "logo1.png" present, the loop tries "logo1.png", then settles on
            // "logo2.png".
            string baseFileName = Path.GetFileNameWithoutExtension(fileName);
            int fileNameModifier = 1;
            while (Find(fileName) != null)
            {
                fileName = baseFileName + fileNameModifier.ToString() + Path.GetExtension(fileName);
                fileNameModifier++;
            }

            // The file is read only after naming; if the read throws, nothing is added.
            byte[] payload = File.ReadAllBytes(strFilePath);
            
            CompositionImage image = new CompositionImage(fileName, payload);
            m_items.Add(image);
            return image;
        }

        /// <summary>
        /// Converting through the replacement-free ASCII encoding removes all non-ASCII characters,
        /// so "näme.png" becomes "nme.png". If no name is left before the extension ("é.png" gives
        /// ".png"), a random number is used with the extension taken from the unconverted name. A
        /// clash with an existing name is then resolved by Add's loop.
        /// </summary>
        internal string ConvertFileName(string strFileName)
        {
            byte[] convertedFileName = Encoding.Convert(
                Encoding.UTF8,
                s_encodingAscii,
                Encoding.UTF8.GetBytes(strFileName)
                );
            
            string result = s_encodingAscii.GetString(convertedFileName);

            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(result);
            if (string.IsNullOrEmpty(fileNameWithoutExtension))
            {
                Random rnd = new Random();
                result = string.Format("{0}{1}", rnd.Next(), Path.GetExtension(strFileName));
            }
            
            return result;
        }

        /// <summary>
        /// Case-insensitive lookup that returns the first match or null.
        /// </summary>
        protected CompositionImage Find(string strFileName)
        {
            return m_items.FirstOrDefault(x => 0 == string.Compare(x.FileName, strFileName, true));
        }

        private List<CompositionImage> m_items = new List<CompositionImage>();

        #region IEnumerable<CompositionImage> Members

        public IEnumerator<CompositionImage> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Empty-string fallbacks make encoding and decoding skip unmappable characters instead of
        /// writing "?" in their place.
        /// </summary>
        static CompositionImages()
        {
            s_encodingAscii = Encoding.GetEncoding("us-ascii",
                new EncoderReplacementFallback(string.Empty),
                new DecoderReplacementFallback(string.Empty));
        }

        private static readonly Encoding s_encodingAscii;
    }
}
