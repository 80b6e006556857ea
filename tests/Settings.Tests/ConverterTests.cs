/*
 * Tests the settings converter on rules files written in older formats. Write serializes a legacy
 * settings object with DataContractSerializer and gives it the first rule's first action type as a
 * known type, since that is the only action each test stores. The converter must produce
 * current-format rule files whose actions carry the same addresses. Each test works in its own
 * temporary directory, deleted with its contents afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using ER.Converter;
using ER.Engine.Settings;
using ER.Shared.Settings;
using Settings.Actions;
using SettingsConverter.Common;
using Xunit;

namespace Settings.Tests
{
    public class ConverterTests : IDisposable
    {
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "converter-test-" + Guid.NewGuid());

        public ConverterTests()
        {
            Directory.CreateDirectory(m_strDir);
        }

        public void Dispose()
        {
            Directory.Delete(m_strDir, true);
        }

        static RulesSettings OldRules(IRuleActionDesc action)
        {
            // One enabled rule with a single action; Write relies on that action sitting at index
            // 0.
            var rule = new RuleDesc("Old rule", true);
            rule.Actions.Add(action);
            return new RulesSettings(new[] { rule }, new CategoryList());
        }

        static void Write(object root, string strPath)
        {
            // Accepts either a RulesSettings or an exported-settings wrapper; any other root fails
            // the cast.
            using (XmlWriter writer = XmlWriter.Create(strPath))
                new DataContractSerializer(root.GetType(), new[] { ((root as RulesSettings) ?? ((Legacy.ExportedSettingsDesc)root).RulesSettings).Rules[0].Actions[0].GetType() }).WriteObject(writer, root);
        }

        [Fact]
        public void OldRulesFilesOfBothVersionsConvertToTheCurrentFile()
        {
            // One folder per old file format, both under the converter's root directory.
            string strPre27 = Path.Combine(m_strDir, "a");
            string str27 = Path.Combine(m_strDir, "b");
            Directory.CreateDirectory(strPre27);
            Directory.CreateDirectory(str27);
            // The file name tells the formats apart: ExchangeRules.xml holds the
            // ForwardMessagePre27 action, and ExchangeRules.2.xml holds the later sender-rewrite
            // action.
            Write(OldRules(new Legacy.ForwardMessagePre27.Actions.ActionForwardMessage { Addresses = new AddressVector(new[] { "boss@example.com" }) }), Path.Combine(strPre27, "ExchangeRules.xml"));
            var rewrite = new Legacy.Actions.RewriteAddresses();
            rewrite.Add(new KeyValuePair<string, string>("old@example.com", "new@example.com"));
            Write(OldRules(new Legacy.Actions.ActionSenderAddressRewrite { UseDefaultAddress = true, DefaultAddress = "info@example.com", Addresses = rewrite }), Path.Combine(str27, "ExchangeRules.2.xml"));
            var log = new List<string>();

            var converter = new CSettingsConverter(m_strDir) { LogAction = log.Add };
            Assert.True(converter.OldSettingsExist());
            converter.ConvertAll();

            // One "Converting" log line for each old file found.
            Assert.Equal(2, log.Count(l => l.StartsWith("Converting")));
            // Each folder gets an ExchangeRules.3.xml next to its old file, and the forward
            // action's address strings become address objects.
            var forward = (ActionForwardMessage2)new CSettingsLoaderT<RulesSettings>(Path.Combine(strPre27, "ExchangeRules.3.xml")).Load().Rules[0].Actions[0];
            Assert.Equal("boss@example.com", forward.Addresses.Single().Address);
            var rewritten = (ActionSenderAddressRewrite2)new CSettingsLoaderT<RulesSettings>(Path.Combine(str27, "ExchangeRules.3.xml")).Load().Rules[0].Actions[0];
            Assert.True(rewritten.UseDefaultAddress);
            Assert.Equal("info@example.com", rewritten.DefaultRewrite.Address);
            // The rewrite map keeps the old address as its key, with the new address as an address
            // object value.
            Assert.Equal("new@example.com", rewritten.Addresses["old@example.com"].Address);
            // After conversion no old settings remain, so a fresh converter finds none.
            Assert.False(new CSettingsConverter(m_strDir).OldSettingsExist());
        }

        [Fact]
        public void AnExportedFileOfUnknownVersionIsToldApartByItsForwardAddresses()
        {
            string strPath = Path.Combine(m_strDir, "export.xml");
            Write(new Legacy.ExportedSettingsDesc { RulesSettings = OldRules(new Legacy.ForwardMessagePre27.Actions.ActionForwardMessage { Addresses = new AddressVector(new[] { "a@example.com", "b@example.com" }) }) }, strPath);

            // With the version Unknown, the format must be worked out from the file; here its
            // forward addresses mark it as the older forward action.
            RulesSettings rules = new ExportedSettingsConverter().ReadRulesSettings(strPath, EnumExportedVersion.Unknown);

            var forward = (ActionForwardMessage2)rules.Rules[0].Actions[0];
            Assert.Equal(new[] { "a@example.com", "b@example.com" }, forward.Addresses.Select(a => a.Address));
        }

        [Fact]
        public void CZipUnpacksAnArchiveWithFolders()
        {
            string strArchive = Path.Combine(m_strDir, "old.zip");
            using (ZipArchive zip = ZipFile.Open(strArchive, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("Settings/ExchangeRules.dat").Open()))
                writer.Write("old settings");

            // A result of 0 means success, and the entry's folder path is recreated under the
            // output directory.
            Assert.Equal(0u, CZip.C2UncompressDirectory(Path.Combine(m_strDir, "out"), strArchive));
            Assert.Equal("old settings", File.ReadAllText(Path.Combine(m_strDir, "out", "Settings", "ExchangeRules.dat")));
        }
    }
}
