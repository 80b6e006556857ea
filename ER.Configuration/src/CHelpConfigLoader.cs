/*
 * Loads and creates help.config, which is read back through DataContractSerializer. CreateDataFile
 * writes the XML by hand, using reflection over HelpConfig's data members. It emits a description
 * comment, then either a merged value, a default value or a nil element for each member, in the
 * layout Load can read. Load returns an empty HelpConfig when no file exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace ER.Configuration
{
    public class CHelpConfigLoader
    {
        public static HelpConfig Load()
        {
            // The file sits beside the executing assembly, not in the working directory.
            string filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "help.config");
            return Load(filePath);
        }

        public static HelpConfig Load(string strFilePath)
        {
            if (!File.Exists(strFilePath))
            {
                // A missing file yields a freshly constructed config instead of an error.
                return new HelpConfig();
            }

            var xmlSerializer = new DataContractSerializer(typeof(HelpConfig));

            var settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            // Comments written by CreateDataFile are skipped, and characters outside the XML
            // character range are not rejected.
            settings.CheckCharacters = false;

            using (var reader = XmlReader.Create(strFilePath, settings))
            {
                return xmlSerializer.ReadObject(reader) as HelpConfig;
            }
        }

        /// <summary>
        /// Overwrites any existing file at the path. With a config to merge, its current values are
        /// kept. Otherwise each member's DefaultValue is used.
        /// </summary>
        public static void CreateDataFile(string strFilePath, HelpConfig configToMergeWith = null)
        {
            using (XmlTextWriter writer = new XmlTextWriter(strFilePath, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 4;

                writer.WriteStartDocument();

                writer.WriteStartElement("HelpConfig");
                writer.WriteAttributeString("xmlns:i", @"http://www.w3.org/2001/XMLSchema-instance");
                // These two namespace declarations match what DataContractSerializer expects for
                // the root element and for i:nil, so Load can parse the hand-written file.
                writer.WriteAttributeString("xmlns", "http://schemas.datacontract.org/2004/07/ER.Configuration");

                Type t = typeof(HelpConfig);
                List<MemberInfo> members = new List<MemberInfo>();
                // GetMembers returns only public members, and only those marked with DataMember
                // are written.
                foreach (var member in t.GetMembers())
                {
                    var props = member.GetCustomAttributes(typeof(DataMemberAttribute), true);
                    if ((props != null) && (props.Length >= 1))
                    {
                        members.Add(member);
                    }
                }

                // Ordinal name order matches the serializer's default member order when no
                // explicit Order is set. Out-of-order elements would not be read back.
                members.Sort((MemberInfo x, MemberInfo y) => { return StringComparer.Ordinal.Compare(x.Name, y.Name); });

                foreach (var member in members)
                {
                    var descriptionAttributes = member.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>();
                    if (descriptionAttributes.Count() > 0)
                    {
                        string strComment = descriptionAttributes.ElementAt(0).Description;
                        writer.WriteComment(strComment);
                    }

                    string strValueToWrite = null;
                    // When merging, only properties whose value is a non-null string carry over.
                    // Fields, non-string properties and null values fall through to a nil element,
                    // and DefaultValue is not consulted.
                    if (configToMergeWith != null)
                    {
                        var prop = member as PropertyInfo;
                        if (null != prop)
                        {
                            var value = prop.GetValue(configToMergeWith, null) as string;
                            if (value != null)
                            {
                                strValueToWrite = value;
                            }
                        }
                    }
                    else
                    {
                        var valueAttributes = member.GetCustomAttributes(typeof(DefaultValueAttribute), false).OfType<DefaultValueAttribute>();
                        if (valueAttributes.Count() > 0)
                        {
                            var value = valueAttributes.ElementAt(0).Value as string;
                            if (value != null)
                            {
                                strValueToWrite = value;
                            }
                        }
                    }

                    // A nil element deserializes to null, so a missing value stays distinguishable
                    // from an empty string.
                    if (strValueToWrite == null)
                    {
                        writer.WriteStartElement(member.Name);
                        writer.WriteAttributeString("i:nil", "true");
                        writer.WriteEndElement();
                    }
                    else
                    {
                        writer.WriteElementString(member.Name, strValueToWrite);
                    }
                }

                writer.WriteEndElement();

                writer.WriteEndDocument();
            }
        }
    }
}
