using System.Text;

namespace ER.CloudStorage.Common
{
    /// <summary>
    /// Helps to mask eamils e.g. for use in onedrive as folder names
    /// </summary>
    public class EmailMasker
    {
        /// <summary>
        /// Masks email in given text.
        /// </summary>
        /// <param name="textWithEmailAddress">Text containing an email possibly duplicated multiple times.</param>
        /// <param name="emailAddress">String representing the email to mask.</param>
        /// <returns>Text with the email masked.</returns>
        public string MaskEmailInText(string textWithEmailAddress, string emailAddress)
        {
            string masked;
            // If masking fails, the text comes back unchanged.
            if (!MaskEmail(emailAddress, out masked))
            {
                return textWithEmailAddress;
            }

            // Replace is ordinal and case-sensitive, so occurrences that differ in case stay
            // visible.
            return textWithEmailAddress.Replace(emailAddress, masked.ToString());
        }

        /// <summary>
        /// Masks email by replacing all characters with '*' expect the first one of the local part.
        /// </summary>
        /// <param name="emailAddress">String representing an email.</param>
        /// <param name="maskedEmailAddress">Masked email string.</param>
        /// <returns>False if email provided is not valid.</returns>
        public bool MaskEmail(string emailAddress, out string maskedEmailAddress)
        {
            // Null, empty and whitespace-only input is returned as given, with false.
            if (string.IsNullOrEmpty(emailAddress) || emailAddress.Trim().Length == 0)
            {
                maskedEmailAddress = emailAddress;
                return false;
            }

            emailAddress = emailAddress.Trim();
            var atIndex = emailAddress.IndexOf('@');
            // With '@' missing (-1) or first (0) there is no local part to mask. Only the first
            // '@' counts.
            if (atIndex <= 0)
            {
                maskedEmailAddress = emailAddress;
                return false;
            }

            var sb = new StringBuilder(emailAddress.Length);
            sb.Append(emailAddress[0]);
            for (var i = 1; i < atIndex; ++i)
            {
                sb.Append('*');
            }

            sb.Append(emailAddress.Substring(atIndex));
            maskedEmailAddress = sb.ToString();
            return true;
        }
    }
}
