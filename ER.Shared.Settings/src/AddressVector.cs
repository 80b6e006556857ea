/*
 * Holds address patterns as a list of strings, built either by splitting delimited text or from an
 * existing sequence. ToString joins the trimmed, non-blank entries back into one text.
 * MatchAddress tests addresses against every entry as a whole-string, case-insensitive pattern in
 * which "*" stands for a run of printable non-space ASCII characters.
 */
using System.Text;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ER.Shared.Settings
{
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class AddressVector : List<string>
    {
        public AddressVector()
            : base()
        { }

        public AddressVector(string strData)
            : base()
        {
            string[] pieces = strData.Split(';', ',', '\n', '\r');
            foreach (string strAddress in pieces)
            {
                string trimmedAddress = strAddress.Trim();
                if (trimmedAddress != null && trimmedAddress.Length > 0)
                {
                    base.Add(trimmedAddress);
                }
            }
        }

        public AddressVector(IEnumerable<string> addresses)
            : base(addresses)
        {
        }

        /// <summary>
        /// Entries added through Add or the sequence constructor are not trimmed on the way in, so
        /// trimming and skipping blanks happens here: [" a ", " ", "b"] gives "a; b".
        /// </summary>
        public override string ToString()
        {
            StringBuilder addressCandidatesString = new StringBuilder();
            foreach (string addressCandidate in this)
            {
                string trimmedAddress = addressCandidate.Trim();
                if (trimmedAddress.Length >= 1)
                {
                    if (addressCandidatesString.Length > 0)
                        addressCandidatesString.Append("; ");
                    addressCandidatesString.Append(trimmedAddress);
                }
            }
            return addressCandidatesString.ToString();
        }

        /// <summary>
        /// Returns false for a null sequence, and true as soon as one address matches any entry.
        /// </summary>
        public bool MatchAddress(IEnumerable<string> addresses)
        {
            if (addresses == null)
                return false;
            foreach (var address in addresses)
            {
                if (MatchAddress(address))
                    return true;
            }
            return false;
        }

        public bool MatchAddress(string strAddress)
        {
            foreach (string item in this)
            {
                string regex = Regex.Escape(item);
                regex = regex.Replace("\\*", @"[\x21-\x7e]*?");
                regex = regex.Insert(0, "^");
                regex = regex.Insert(regex.Length, "$");
                // A new Regex is built for each entry on every call. A null strAddress makes Match
                // throw.
                Regex compareRegex = new Regex(regex, RegexOptions.IgnoreCase);
                Match m = compareRegex.Match(strAddress);
                if (m.Success)
                    return true;
            }
            return false;
        }
    }
}
