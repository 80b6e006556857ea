/*
 * Tests helpers that run locally: blacklist lookup by tenant and id, e-mail masking, hashing of an
 * organization id after normalizing it, and the level filter of the Application Insights logger,
 * whose skipped traces are captured through SkippedTracesSink.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using C2Common.LogFile;
using ER.CloudStorage.Common;
using Xunit;

namespace CloudStorage.Tests
{
    /// <summary>
    /// ER.CloudStorage.Common's helpers that run without the cloud service.
    /// </summary>
    public class HelpersTests
    {
        [Fact]
        public void GetBlacklistMatchesTenantAndId()
        {
            // ID is not set here; the test reads b.ID, so the object supplies its own.
            var a = new Blacklist() { Name = "A", Tenant = "t1" };
            var b = new Blacklist() { Name = "B", Tenant = "t2" };
            var settings = new BlacklistsSettings(new List<Blacklist>() { a, b });

            Assert.Same(b, settings.GetBlacklist("t2", b.ID));
            // The right id with the wrong tenant gives null, so the lookup must match both.
            Assert.Null(settings.GetBlacklist("t1", b.ID));
        }

        /// <summary>
        /// An address with no local part, or no @ at all, is invalid and comes back unchanged. In a
        /// valid one the local part becomes its first character followed by three asterisks, with
        /// the domain kept.
        /// </summary>
        [Theory]
        [InlineData("john@example.com", true, "j***@example.com")]
        [InlineData("@example.com", false, "@example.com")]
        [InlineData("nobody", false, "nobody")]
        public void MaskEmailHidesTheLocalPartButItsFirstCharacter(string strAddress, bool bValid, string strMasked)
        {
            string strResult;

            Assert.Equal(bValid, new EmailMasker().MaskEmail(strAddress, out strResult));
            Assert.Equal(strMasked, strResult);
        }

        [Fact]
        public void HashOfOrganizationIdIgnoresBracesDashesAndCase()
        {
            string strExpected;
            using (var sha = SHA256.Create())
            {
                // The expected value is the SHA-256 of the UTF-8 bytes of the lower-case id
                // without braces or dashes, encoded as Base64.
                strExpected = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes("6f9619ff8b86d011b42d00cf4fc964ff")));
            }

            Assert.Equal(strExpected, HashGenerator.GenerateHash("{6F9619FF-8B86-D011-B42D-00CF4FC964FF}"));
        }

        [Fact]
        public void AppInsightsLogSkipsVerboseTracesBelowVerboseLevel()
        {
            // The sink is the only thing the test reads from this logger.
            var log = new LogFileAppInsights(string.Empty, EnumC2LogFileLevel.Normal);
            var skipped = new List<string>();
            log.SkippedTracesSink = skipped.Add;

            log.LogInfoMessage("kept", EnumC2LogFileLevel.Normal);
            // A Verbose message at Normal level is formatted and sent to the sink instead of being
            // traced, while the Normal message does not reach the sink.
            log.LogInfoMessageV(EnumC2LogFileLevel.Verbose, "dropped {0}", 1);

            Assert.Equal(new[] { "dropped 1" }, skipped);
        }
    }
}
