/*
 * Keeps the per-key state that placeholders need across messages: counters, which are loaded
 * lazily from an XML file and rewritten in full after each increment, plus in-memory rotation
 * positions and one shared random source. Every public method takes the same lock, so file access,
 * position updates and Random calls never interleave between threads. Counters survive a restart,
 * while positions and the random sequence start over.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Common;
using ER.Shared.Placeholders;

namespace ER.Shared.RulesProcessor.Parser
{
    /// <summary>
    /// What placeholders keep between messages: the counters, by tenant and counter, in a file
    /// under the settings root (so they go on after a restart), and where each sequential rotating
    /// placeholder stands.
    /// </summary>
    public class CServicePlaceholdersState : IService
    {
        private readonly object m_syncRoot = new object();
        /// <summary>
        /// Maps each key to its last value and the time of its last use; this stays null until the
        /// first NextCounterValue call fills it from FilePath.
        /// </summary>
        private Dictionary<string, KeyValuePair<int, DateTime>> m_counters;
        private readonly Dictionary<string, int> m_positions = new Dictionary<string, int>();
        private readonly Random m_random = new Random();

        public CServicePlaceholdersState()
        {
            // FilePath can be reassigned; counters that are already loaded are not reread, but
            // later saves go to the new path.
            FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CalneLia Exchange Rules", "PlaceholderCounters.xml");
        }

        public string FilePath { get; set; }

        /// <summary>
        /// The counter's next value: 1 at first and after the reset its mode asks for since its last use.
        /// </summary>
        public int NextCounterValue(string strKey, PlaceholderCounter.EnumResetMode resetMode, DateTime now)
        {
            lock (m_syncRoot)
            {
                if (m_counters == null)
                {
                    m_counters = new Dictionary<string, KeyValuePair<int, DateTime>>();
                    if (File.Exists(FilePath))
                    {
                        // A missing file means there are no counters yet. RoundtripKind restores
                        // the DateTimeKind that the "o" format wrote.
                        foreach (XElement element in XDocument.Load(FilePath).Root.Elements("Counter"))
                        {
                            m_counters[(string)element.Attribute("Key")] = new KeyValuePair<int, DateTime>((int)element.Attribute("Value"),
                                DateTime.Parse((string)element.Attribute("Time"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));
                        }
                    }
                }

                KeyValuePair<int, DateTime> counter;
                // Example: in daily mode, a stored pair of (4, yesterday) with now on today makes
                // IsResetDue true, so the result is 1; on the same day it would be 5. An unknown
                // key starts at 1.
                int nValue = m_counters.TryGetValue(strKey, out counter) && !IsResetDue(counter.Value, now, resetMode) ? counter.Key + 1 : 1;
                m_counters[strKey] = new KeyValuePair<int, DateTime>(nValue, now);

                // The whole dictionary is written on each call, so the file holds every counter's
                // latest value and time.
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                new XDocument(new XElement("Counters", m_counters.Select(x => new XElement("Counter", new XAttribute("Key", x.Key),
                    new XAttribute("Value", x.Value.Key), new XAttribute("Time", x.Value.Value.ToString("o", CultureInfo.InvariantCulture)))))).Save(FilePath);
                return nValue;
            }
        }

        /// <summary>
        /// The next of nCount items in turn for the key, from the first.
        /// </summary>
        public int NextPosition(string strKey, int nCount)
        {
            lock (m_syncRoot)
            {
                int nPosition;
                m_positions.TryGetValue(strKey, out nPosition);
                // A missing key reads as 0, so with nCount 3 the calls return 0, 1, 2, 0. The
                // modulo also wraps a stored position after nCount shrinks, and an nCount of 0
                // throws DivideByZeroException.
                nPosition %= nCount;
                m_positions[strKey] = nPosition + 1;
                return nPosition;
            }
        }

        public int RandomPosition(int nCount)
        {
            lock (m_syncRoot)
            {
                // Random is not thread-safe, which is why the lock is taken; the result lies in 0
                // to nCount-1.
                return m_random.Next(nCount);
            }
        }

        private static bool IsResetDue(DateTime last, DateTime now, PlaceholderCounter.EnumResetMode resetMode)
        {
            switch (resetMode)
            {
                case PlaceholderCounter.EnumResetMode.daily:
                    // Compares calendar days, months or years. A mode with no case here never
                    // resets.
                    return last.Date != now.Date;
                case PlaceholderCounter.EnumResetMode.monthly:
                    return last.Year != now.Year || last.Month != now.Month;
                case PlaceholderCounter.EnumResetMode.annually:
                    return last.Year != now.Year;
                default:
                    return false;
            }
        }

        public void Create(IServicesContainer parentContainer)
        {
        }

        /// <summary>
        /// Counters and positions outlive a settings change.
        /// </summary>
        public bool KillAfterSettingsChange
        {
            get { return false; }
        }

        public void Reset()
        {
        }
    }
}
