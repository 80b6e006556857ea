/*
 * Decides whether a file extension belongs to a compressed or archive format. Each instance fills
 * its own list of known extensions once, in the constructor. HasItem first compares the trimmed
 * extension against that list by exact, case-sensitive comparison, then tests it against a shared
 * pattern for numbered volume extensions. Every lookup runs under the instance lock, and nothing
 * changes the list after construction.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ER.Engine
{
    class CCompressedFilesExtensions
    {
        /// <summary>
        /// Serializes HasItem calls on this instance, covering the trim, the list lookup and the
        /// lazy creation of the pattern.
        /// </summary>
        private object m_syncRoot = new object();

        /// <summary>
        /// Extensions are stored without a leading dot and all in lower case, so an input such as
        /// ".ZIP" misses the list and, having no digits, also fails the pattern.
        /// </summary>
        private List<string> m_data = new List<string>();
        /// <summary>
        /// Shared by all instances and built on first use; IgnoreCase lets "R01" match as well as
        /// "r01", and Compiled makes the first build slower in exchange for faster matching
        /// afterwards.
        /// </summary>
        private static volatile Regex m_regex = null;

        public CCompressedFilesExtensions()
        {
            // The list is filled before the object is returned, so HasItem never sees it empty.
            this.LoadDefaultData();
        }

        /// <summary>
        /// Returns true on a list hit or a pattern hit. For example, "zip" hits the list, "r01"
        /// misses the list but matches the pattern, and "mp3" fails both because 'p' is not one of
        /// the pattern's letters. A null argument throws at Trim.
        /// </summary>
        public bool HasItem(string strFileExtension)
        {
            lock (m_syncRoot)
            {
                // Only surrounding whitespace is removed; case and any leading dot are kept, so "
                // rar " matches but ".rar" does not.
                strFileExtension = strFileExtension.Trim();

                if (m_data.Contains(strFileExtension) == true)
                    return true;

                if (m_regex == null)
                    m_regex = new Regex(@"[carsz]\d{1,2}$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

                Match match = m_regex.Match(strFileExtension);

                // Regex.Match returns a Match object even when nothing matches, so Success is what
                // decides the result.
                if (match != null && match.Success)
                    return true;


                return false;
            }
        }
        
        /// <summary>
        /// Adds 168 built-in extensions. The lookup is List.Contains, a linear scan in which order
        /// plays no part, and a duplicate entry would only slow a miss.
        /// </summary>
        private void LoadDefaultData()
        {
            // Purely numeric extensions such as "0" and "000" must be listed, because the pattern
            // requires a letter before the digits.
            m_data.Add("0");
            m_data.Add("000");
            m_data.Add("7z");
            m_data.Add("ace");
            m_data.Add("ain");
            m_data.Add("alz");
            m_data.Add("apz");
            m_data.Add("ar");
            m_data.Add("arc");
            m_data.Add("arh");
            m_data.Add("ari");
            m_data.Add("arj");
            m_data.Add("ark");
            m_data.Add("axx");
            m_data.Add("ba");
            m_data.Add("bh");
            m_data.Add("boo");
            m_data.Add("bz");
            m_data.Add("bz2");
            m_data.Add("bzip");
            m_data.Add("bzip2");
            m_data.Add("car");
            m_data.Add("cb7");
            m_data.Add("cbr");
            m_data.Add("cbt");
            m_data.Add("cbz");
            m_data.Add("cp9");
            m_data.Add("cpgz");
            m_data.Add("cpt");
            m_data.Add("dar");
            m_data.Add("dd");
            m_data.Add("deb");
            m_data.Add("dgc");
            m_data.Add("dist");
            m_data.Add("ecs");
            m_data.Add("efw");
            m_data.Add("epi");
            m_data.Add("f");
            m_data.Add("fdp");
            m_data.Add("gca");
            m_data.Add("gz");
            m_data.Add("gzi");
            m_data.Add("gzip");
            m_data.Add("ha");
            m_data.Add("hbc");
            m_data.Add("hbc2");
            m_data.Add("hbe");
            m_data.Add("hki");
            m_data.Add("hki1");
            m_data.Add("hki2");
            m_data.Add("hki3");
            m_data.Add("hpk");
            m_data.Add("hyp");
            m_data.Add("ice");
            m_data.Add("ipg");
            m_data.Add("ipk");
            m_data.Add("ish");
            m_data.Add("ita");
            m_data.Add("j");
            m_data.Add("jar");
            m_data.Add("jgz");
            m_data.Add("jic");
            m_data.Add("kgb");
            m_data.Add("lbr");
            m_data.Add("lemon");
            m_data.Add("lha");
            m_data.Add("lnx");
            m_data.Add("lqr");
            m_data.Add("lz");
            m_data.Add("lzh");
            m_data.Add("lzm");
            m_data.Add("lzma");
            m_data.Add("lzo");
            m_data.Add("lzx");
            m_data.Add("md");
            m_data.Add("mint");
            m_data.Add("mou");
            m_data.Add("mpkg");
            m_data.Add("mzp");
            m_data.Add("oar");
            m_data.Add("p7m");
            m_data.Add("pack");
            m_data.Add("package");
            m_data.Add("pae");
            m_data.Add("pak");
            m_data.Add("paq6");
            m_data.Add("paq7");
            m_data.Add("paq8");
            m_data.Add("par");
            m_data.Add("par2");
            m_data.Add("pbi");
            m_data.Add("pcv");
            m_data.Add("pea");
            m_data.Add("pet");
            m_data.Add("pf");
            m_data.Add("pim");
            m_data.Add("pit");
            m_data.Add("piz");
            m_data.Add("pkg");
            m_data.Add("pup");
            m_data.Add("puz");
            m_data.Add("pwa");
            m_data.Add("qda");
            m_data.Add("rar");
            m_data.Add("rev");
            m_data.Add("rk");
            m_data.Add("rnc");
            m_data.Add("rp9");
            m_data.Add("rpm");
            m_data.Add("rte");
            m_data.Add("rz");
            m_data.Add("rzs");
            m_data.Add("s7z");
            m_data.Add("sar");
            m_data.Add("sdc");
            m_data.Add("sdn");
            m_data.Add("sea");
            m_data.Add("sen");
            m_data.Add("sfs");
            m_data.Add("sfx");
            m_data.Add("sh");
            m_data.Add("shar");
            m_data.Add("shk");
            m_data.Add("shr");
            m_data.Add("sit");
            m_data.Add("sitx");
            m_data.Add("spt");
            m_data.Add("sqx");
            m_data.Add("sqz");
            // Dotted entries match only when the caller passes the whole dotted text, as in
            // HasItem("tar.xz"); passing just "xz" hits the separate "xz" entry instead.
            m_data.Add("tar.gx");
            m_data.Add("tar.xz");
            m_data.Add("taz");
            m_data.Add("tbz");
            m_data.Add("tbz2");
            m_data.Add("tg");
            m_data.Add("tgz");
            m_data.Add("tlz");
            m_data.Add("tlzma");
            m_data.Add("txz");
            m_data.Add("tz");
            m_data.Add("uc2");
            m_data.Add("ufs");
            m_data.Add("uha");
            m_data.Add("uzip");
            m_data.Add("vem");
            m_data.Add("vsi");
            m_data.Add("wad");
            m_data.Add("war");
            m_data.Add("wot");
            m_data.Add("xef");
            m_data.Add("xez");
            m_data.Add("xmcdz");
            m_data.Add("xpi");
            m_data.Add("xx");
            m_data.Add("xz");
            m_data.Add("y");
            m_data.Add("yz");
            m_data.Add("z");
            m_data.Add("zap");
            m_data.Add("zfsendtotarget");
            m_data.Add("zi");
            m_data.Add("zip");
            m_data.Add("zipx");
            m_data.Add("zix");
            m_data.Add("zl");
            m_data.Add("zoo");
            m_data.Add("zpi");
            m_data.Add("zz");
        }
    }
}
