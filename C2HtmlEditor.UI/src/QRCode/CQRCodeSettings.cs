namespace C2HtmlEditor.UI.QRCode
{
    /// <summary>
    /// One size choice of the QR code dialog: the image's size in pixels, the symbol's modules a side,
    /// its QR version, the characters it holds and its error correction. Scale, the pixels per
    /// module, is the size over the modules.
    /// </summary>
    public class CQRCodeSettings
    {
        /// <summary>
        /// The smallest choice: 50 pixels, version 2, 16 characters.
        /// </summary>
        public CQRCodeSettings()
            : this(50, 25, 2, 16, 2)
        {
        }

        public CQRCodeSettings(int outputSize, int modules, int version, int characters, int errorCorrection)
        {
            OutputSize = outputSize;
            Modules = modules;
            Version = version;
            Characters = characters;
            ErrorCorrection = errorCorrection;
        }

        public int OutputSize { get; private set; }

        public int Modules { get; private set; }

        public int Version { get; private set; }

        public int Characters { get; private set; }

        public int ErrorCorrection { get; private set; }

        public int Scale
        {
            get { return OutputSize / Modules; }
        }

        public override string ToString()
        {
            return string.Format("{0} x {0} px (up to {1} characters)", OutputSize, Characters);
        }
    }
}
