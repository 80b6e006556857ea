// Stand-in for the maker's EWS proxy (C2EWS): the addresses read from an item.
using System;
using System.Collections.Generic;

namespace C2EWS
{
    /// <summary>
    /// The Bcc addresses of an item, read before its content is replaced and written back after.
    /// </summary>
    public class CAddressesData
    {
        public CAddressesData()
        {
            AddressesList = new List<string>();
        }

        public List<string> AddressesList { get; set; }

        public DateTime CreateDateTime { get; set; }
    }
}
