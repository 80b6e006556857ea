using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using C2Common;
using C2Common.AD;

namespace Settings.Actions
{
    /// <summary>
    /// Used to create messages passed to WCF service, with server-side mail
    /// forwarding actions
    /// </summary>
    [KnownType(typeof(CADGroupForwardMessage))]
    [KnownType(typeof(CAddressForwardMessage))]
    [KnownType(typeof(CADUserForwardMessage))]
    [System.Runtime.Serialization.CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class CAddressesVectorForwardMessage : List<CAddressForwardMessage>
    {
        public CAddressesVectorForwardMessage()
            : base()
        {
        }

        public CAddressesVectorForwardMessage(IEnumerable<CAddressForwardMessage> addresses)
            : base()
        {
            // Adds in enumeration order; a null sequence is passed straight to AddRange.
            this.AddRange(addresses);
        }

        public override string ToString()
        {
            StringBuilder strb = new StringBuilder();
            // Blank or whitespace-only addresses are skipped, so the result never holds an empty
            // entry or a doubled separator.
            foreach (CAddressForwardMessage address in this)
            {
                // Address is trimmed before the length test, so "  " counts as empty; a null
                // Address is not checked here.
                string strAddress = address.Address.Trim();
                if (strAddress.Length >= 1)
                {
                    // The separator goes only between kept entries, e.g. "a@x", " ", "b@y" gives
                    // "a@x; b@y".
                    if (strb.Length > 0)
                        strb.Append("; ");
                    strb.Append(strAddress);
                }
            }
            return strb.ToString();
        }
    }

    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CAddressForwardMessage
    {
        /// <summary>
        /// Used when recipients base on custom address, i.e. CSV
        /// </summary>
        /// <param name="strAddress">Email address</param>
        public CAddressForwardMessage(string strAddress)
        {
            // Stored as given, without trimming or validation; ToString of the list trims it
            // later.
            this.Address = strAddress;
        }

        /// <summary>
        /// e-mail address
        /// </summary>
        [DataMember]
        public string Address { get; set; }

        public override string ToString()
        {
            return this.Address;
        }
    }

    /// <summary>
    /// Used when recipients base on Active Directory (or ADAM), for example
    /// other rules hijacking messages
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CADUserForwardMessage : CAddressForwardMessage
    {
        /// <summary>
        /// Inits CADUserForwardMessage
        /// </summary>
        /// <param name="strAddress">primary e-mail address</param>
        /// <param name="strDN">user's distuinguished name</param>
        /// <param name="strSid">user's SID</param>
        public CADUserForwardMessage(string strAddress, string strDN, string strSid)
            : base(strAddress)
        {
            // The DN string is wrapped right away, so ToString can print the canonical form.
            this.DistinguishedName = new CDistinguishedName(strDN);
            // The setter is private, so after construction only deserialization can set the SID.
            this.Sid = strSid;
        }

        /// <summary>
        /// Distinguished name of the Active Directory user
        /// </summary>
        [DataMember]
        public CDistinguishedName DistinguishedName { get; set; }

        /// <summary>
        /// This can't be changed
        /// </summary>
        [DataMember]
        public string Sid { get; private set; }

        public override string ToString()
        {
            // Shows the canonical name of the DN instead of the address, so the user stays
            // recognizable even with no e-mail address.
            return this.DistinguishedName.ToCanonicalName();
        }
    }

    /// <summary>
    /// Used when recipients base on Active Directory (or ADAM), for example
    /// other rules hijacking messages
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CADGroupForwardMessage : CADUserForwardMessage
    {
        /// <summary>
        /// Inits CADGroupForwardMessage
        /// </summary>
        /// <param name="strAddress">primary e-mail address</param>
        /// <param name="strDN">user's distuinguished name</param>
        /// <param name="strSid">user's SID</param>
        public CADGroupForwardMessage(string strAddress, string strDN, string strSid)
            : base(strAddress, strDN, strSid)
        {
        }
    }

    /// <summary>
    /// Address and display name used when a mapped address is rewritten
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class RewriteMapped
    {
        /// <summary>
        /// e-mail address
        /// </summary>
        [DataMember]
        public string Address { get; set; }

        /// <summary>
        /// How the display name is changed
        /// </summary>
        [DataMember]
        public EnumDisplayNameChange DisplayNameChange { get; set; }

        /// <summary>
        /// Display name
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// Inits RewriteMapped
        /// </summary>
        public RewriteMapped()
        {
            // Empty strings rather than null, so a default entry serializes and displays without
            // null checks.
            this.Address = string.Empty;
            // A new entry defaults to rewriting the display name.
            this.DisplayNameChange = EnumDisplayNameChange.rewritten;
            this.DisplayName = string.Empty;
        }

        /// <summary>
        /// Inits RewriteMapped
        /// </summary>
        /// <param name="address">e-mail address</param>
        /// <param name="displayNameChange">how the display name is changed</param>
        /// <param name="displayName">display name</param>
        public RewriteMapped(string address, EnumDisplayNameChange displayNameChange, string displayName)
        {
            // Values are stored as given, and null is allowed.
            this.Address = address;
            this.DisplayNameChange = displayNameChange;
            this.DisplayName = displayName;
        }
    }
}
