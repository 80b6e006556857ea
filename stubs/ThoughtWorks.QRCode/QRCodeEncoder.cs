// Stands in for ThoughtWorks.QRCode's encoder (ThoughtWorks.QRCode.Codec.QRCodeEncoder), which can't be
// had: the data is encoded by QRCoder and drawn here as black modules on white, Scale pixels each.
using System;
using System.Collections;
using System.Drawing;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    /// <summary>
    /// Encodes text into a QR code bitmap with a given mode, version (0 picks the smallest that fits),
    /// error correction level and module size in pixels.
    /// </summary>
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE
        {
            ALPHA_NUMERIC,
            NUMERIC,
            BYTE
        }

        public enum ERROR_CORRECTION
        {
            L,
            M,
            Q,
            H
        }

        private const int QUIET_ZONE = 4;

        private ENCODE_MODE m_encodeMode = ENCODE_MODE.BYTE;
        private ERROR_CORRECTION m_errorCorrect = ERROR_CORRECTION.M;
        private int m_version = 7;
        private int m_scale = 4;

        public ENCODE_MODE QRCodeEncodeMode
        {
            get { return m_encodeMode; }
            set { m_encodeMode = value; }
        }

        public ERROR_CORRECTION QRCodeErrorCorrect
        {
            get { return m_errorCorrect; }
            set { m_errorCorrect = value; }
        }

        public int QRCodeVersion
        {
            get { return m_version; }
            set { m_version = value; }
        }

        public int QRCodeScale
        {
            get { return m_scale; }
            set { m_scale = value; }
        }

        /// <summary>
        /// The symbol without its quiet zone, Scale pixels a module. Text longer than the chosen
        /// version holds throws QRCoder's DataTooLongException.
        /// </summary>
        public Bitmap Encode(string content)
        {
            QRCodeGenerator.ECCLevel level = (QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCodeGenerator.ECCLevel), m_errorCorrect.ToString());
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, level, m_encodeMode == ENCODE_MODE.BYTE, false,
                QRCodeGenerator.EciMode.Default, m_version > 0 ? m_version : -1))
            {
                int modules = data.ModuleMatrix.Count - 2 * QUIET_ZONE;
                Bitmap bitmap = new Bitmap(modules * m_scale, modules * m_scale);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    for (int y = 0; y < modules; y++)
                    {
                        BitArray row = data.ModuleMatrix[y + QUIET_ZONE];
                        for (int x = 0; x < modules; x++)
                        {
                            if (row[x + QUIET_ZONE])
                            {
                                g.FillRectangle(Brushes.Black, x * m_scale, y * m_scale, m_scale, m_scale);
                            }
                        }
                    }
                }
                return bitmap;
            }
        }
    }
}
