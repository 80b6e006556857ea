// Stands in for Exchange's TNEF reader (Microsoft.Exchange.Data.ContentTypes.Tnef), which can't be had
// outside Exchange: reads a TNEF stream (winmail.dat) through MimeKit's TNEF reader.
using System;
using System.IO;

namespace Microsoft.Exchange.Data.ContentTypes.Tnef
{
    public enum TnefComplianceMode
    {
        Loose,
        Strict
    }

    /// <summary>
    /// MAPI property ids; only those the callers look for.
    /// </summary>
    public enum TnefPropertyId
    {
        SearchKey = 0x300B
    }

    /// <summary>
    /// A property's id (and type, not needed by the callers).
    /// </summary>
    public struct TnefPropertyTag
    {
        public TnefPropertyTag(TnefPropertyId id) : this()
        {
            Id = id;
        }

        public TnefPropertyId Id { get; private set; }
    }

    /// <summary>
    /// Reads a TNEF stream attribute by attribute; Strict mode throws on a malformed stream.
    /// </summary>
    public class TnefReader : IDisposable
    {
        private readonly MimeKit.Tnef.TnefReader m_reader;

        public TnefReader(Stream stream, int nDefaultMessageCodepage, TnefComplianceMode complianceMode)
        {
            m_reader = new MimeKit.Tnef.TnefReader(stream, nDefaultMessageCodepage, (MimeKit.Tnef.TnefComplianceMode)complianceMode);
        }

        public bool ReadNextAttribute()
        {
            return m_reader.ReadNextAttribute();
        }

        /// <summary>
        /// Reads the MAPI properties of the current attribute.
        /// </summary>
        public TnefPropertyReader PropertyReader
        {
            get { return new TnefPropertyReader(m_reader.TnefPropertyReader); }
        }

        public void Dispose()
        {
            m_reader.Dispose();
        }
    }

    /// <summary>
    /// Reads the properties of one TNEF attribute.
    /// </summary>
    public struct TnefPropertyReader
    {
        private readonly MimeKit.Tnef.TnefPropertyReader m_reader;

        internal TnefPropertyReader(MimeKit.Tnef.TnefPropertyReader reader)
        {
            m_reader = reader;
        }

        public bool ReadNextProperty()
        {
            return m_reader.ReadNextProperty();
        }

        public TnefPropertyTag PropertyTag
        {
            get { return new TnefPropertyTag((TnefPropertyId)(int)m_reader.PropertyTag.Id); }
        }

        public byte[] ReadValueAsBytes()
        {
            return m_reader.ReadValueAsBytes();
        }
    }
}
