/*
 * Runs the directory-reading parts of the engine against a fresh OU that each test fills with its
 * own users, groups and computers. Mail addresses embed the OU's unique name, so entries never
 * collide across tests. CFailingLog turns any error those parts log into an exception, which fails
 * the test. Most tests exercise a lookup or comparison both on an entry that must match and on one
 * that must not.
 */
using System;
using System.DirectoryServices;
using System.Linq;
using C2Common.AD;
using Common.AD;
using Engine.Common;
using ER.Configuration;
using ER.Engine.Common;
using ER.Shared.RulesProcessor.Cache;
using ER.Shared.Settings.Filters;
using Settings.Security;
using Xunit;

namespace Directory.Tests
{
    /// <summary>
    /// The directory jobs against the Active Directory stand-in, each on entries of its own.
    /// </summary>
    public class DirectoryTests
    {
        static UserAddress Address(string strMail)
        {
            // The same string is passed as the address and as the last argument.
            return new UserAddress(strMail, UserAddress.EnumAddressType.Smtp, UserAddress.EnumUserLocation.Unknown, null, strMail);
        }

        [Fact]
        public void RuleGroupsCoverNestedMembersAndNoOthers()
        {
            using (var directory = new CTestDirectory())
            {
                string strAnna = directory.AddUser("Anna", "anna@" + directory.Name + ".er.test", 2001);
                directory.AddUser("Other", "other@" + directory.Name + ".er.test", 2002);
                // Anna belongs to All only through Team. Other belongs to no group.
                string strTeam = directory.Add("CN=Team", null, "group", "cn", "Team", "member", strAnna);
                string strAll = directory.Add("CN=All", null, "group", "cn", "All", "member", strTeam);
                var groups = new AdGroupsCache(new CacheContext(new CFailingLog(), new CacheConfigDefault()));
                groups.Initialize();

                // As the engine registers the groups its rules name.
                new CCacheGroupsRegistrar().Proceed(groups, new[] { new FilterCollection(new FilterNot(new FilterUserIsMemberOfGroup(new CDistinguishedName(strAll), EnumPersonType.Sender))) });

                // Anna passing shows nested membership is followed. Other failing shows the group
                // does not take in everyone.
                Assert.True(groups.UserIsMemberOf(Address("anna@" + directory.Name + ".er.test"), strAll));
                Assert.False(groups.UserIsMemberOf(Address("other@" + directory.Name + ".er.test"), strAll));
            }
        }

        [Fact]
        public void UsersFoundByProxyAddressCarryTheirPropertiesAndOu()
        {
            using (var directory = new CTestDirectory())
            {
                string strOu = directory.Add("OU=Sales", null, "organizationalUnit");
                string strMail = "eva@" + directory.Name + ".er.test";
                // The two "proxyAddresses" pairs merge into one attribute with two values, because
                // Add reuses an attribute already in the set.
                directory.Add("CN=Eva", strOu, "user", "cn", "Eva", "mail", strMail, "proxyAddresses", "SMTP:" + strMail, "proxyAddresses", "smtp:alias." + strMail, "title", "Buyer", "telephoneNumber", "+48 22 555 77 77");
                var users = new AdUsersCache(new CacheContext(new CFailingLog(), new CacheConfigDefault()));

                // The alias is looked up in upper case, while the directory holds "smtp:alias." in
                // lower case, so a hit shows the lookup ignores case.
                ADPropertiesCollection user = users.FindUser(Address("Alias." + strMail.ToUpperInvariant()));

                Assert.Equal("Buyer", user.GetValue("title"));
                Assert.Equal("+48 22 555 77 77", user.GetValue("telephoneNumber"));
                // The directory spells a DN's attribute types in lower case: OU checks compare ignoring case.
                Assert.EndsWith("," + strOu, users.FindUserDistinguishedName("alias." + strMail), StringComparison.OrdinalIgnoreCase);
                // An address nobody holds gives null, not an exception.
                Assert.Null(users.FindUser(Address("nobody@" + directory.Name + ".er.test")));
            }
        }

        /// <summary>
        /// The user holds title "Sales Manager" and userAccountControl "512". Equals matches "sales
        /// manager" regardless of case but not the partial "Sales". Contains finds "MANAGER" but
        /// not "Engineer". GreaterThan holds for 512 &gt; 64 but not 512 &gt; 512. NotLessThan
        /// holds for 512 ≥ 512 but not 512 ≥ 513. As text, "512" sorts before "64", so the
        /// GreaterThan case shows the values are compared as numbers.
        /// </summary>
        [Theory]
        [InlineData(EnumComparsionType.Equals, "title", "sales manager", "Sales")]
        [InlineData(EnumComparsionType.Contains, "title", "MANAGER", "Engineer")]
        [InlineData(EnumComparsionType.GreaterThan, "userAccountControl", "64", "512")]
        [InlineData(EnumComparsionType.NotLessThan, "userAccountControl", "512", "513")]
        public void PropertyComparisonsOfTheTenantRules(EnumComparsionType type, string strProperty, string strMatching, string strNotMatching)
        {
            using (var directory = new CTestDirectory())
            {
                string strDn = directory.AddUser("Tom", "tom@" + directory.Name + ".er.test", 2003, "title", "Sales Manager", "userAccountControl", "512");

                // As CTenantCalculator reads a user's property and compares it with a tenant's.
                using (var entry = new CDirectoryEntry("LDAP://" + strDn))
                {
                    IADValue value = entry.GetPropertyValueEx(strProperty);
                    var name = new ADPropertyName(strProperty, strProperty);
                    // The user's value comes first and the rule's value sits in the criterion.
                    Assert.True(ADValuesComparator.Compare(value, new ADPropertyCompareCriterion(name, new ADValueString(strMatching), type)));
                    Assert.False(ADValuesComparator.Compare(value, new ADPropertyCompareCriterion(name, new ADValueString(strNotMatching), type)));
                }
            }
        }

        [Fact]
        public void PublishedServersAreEnumeratedUntilUnpublished()
        {
            using (var directory = new CTestDirectory())
            {
                string strComputer = directory.Add("CN=Host1", null, "computer", "cn", "Host1");
                var machine = new ServiceMachineDesc(strComputer, "host1.er.test");
                var topology = new CEnginesTopology(new CServiceDescription("ER Test Service", Guid.NewGuid(), Guid.Empty));

                // Publishing attaches the base URL to the computer entry. Enumeration appends the
                // service path to it.
                topology.PublishServer(machine, "http://127.0.0.1:8735/");
                Assert.Equal(new[] { "http://127.0.0.1:8735/ER.Engine/SettingsStorage/" }, topology.EnumServers("ER.Engine/SettingsStorage/"));

                topology.UnpublishServer(machine);
                // After unpublishing, no server is listed for the service path.
                Assert.Empty(topology.EnumServers("ER.Engine/SettingsStorage/"));
            }
        }

        [Fact]
        public void OrganizationIdIsTheExchangeOrganizationsGuid()
        {
            using (var directory = new CTestDirectory())
            {
                // Read returns each value as a byte array, and Single requires exactly one. A Guid
                // built from those 16 bytes must equal the loader's text.
                byte[] guid = (byte[])directory.Read("CN=ER Test,CN=Microsoft Exchange,CN=Services,CN=Configuration," + CTestDirectory.Domain, "objectGUID").Single();

                OrganizationInfo info = new OrganizationInfoLoader(new CFailingLog()).Proceed();

                Assert.Equal(new Guid(guid).ToString(), info.Guid);
                Assert.Equal("ER Test", info.Name);
            }
        }

        [Fact]
        public void UserFinderFindsASenderByProxyAddress()
        {
            using (var directory = new CTestDirectory())
            {
                string strMail = "ola@" + directory.Name + ".er.test";
                // AddUser sets mail and userPrincipalName to strMail, and this call adds a second
                // proxy address.
                string strDn = directory.AddUser("Ola", strMail, 2004, "proxyAddresses", "smtp:other." + strMail);

                using (var finder = new UserFinder())
                {
                    // The finder is given the secondary address but must report the user's main
                    // address, name and DN.
                    Assert.True(finder.CreateFromEmailAddress("other." + strMail));
                    Assert.Equal(strMail, finder.UserLogon);
                    Assert.Equal("Ola", finder.UserDisplayName);
                    Assert.Equal(strDn, finder.UserDn, StringComparer.OrdinalIgnoreCase);
                    // An unknown address makes CreateFromEmailAddress return false instead of
                    // throwing.
                    Assert.False(finder.CreateFromEmailAddress("nobody@" + directory.Name + ".er.test"));
                }
            }
        }

        [Fact]
        public void ExchangeVersionIsThisServersFromTheConfiguration()
        {
            // The test directory is created only so that a directory is running; none of its
            // entries are used.
            using (new CTestDirectory())
            {
                var reader = new ExchangeVersionReader();

                Assert.True(reader.GetServerVersionFromAD());
                Assert.Equal("15.1.2507", reader.ToString());
            }
        }

        [Fact]
        public void SecurityGroupTakesSidNameAndPathFromTheDirectory()
        {
            using (var directory = new CTestDirectory())
            {
                // This SID has 5 sub-authorities: 8 header bytes plus 5 × 4 gives 28 bytes.
                byte[] sid = new byte[28];
                new System.Security.Principal.SecurityIdentifier("S-1-5-21-7-8-9-3001").GetBinaryForm(sid, 0);
                string strDn = directory.Add("CN=Admins", null, "group", "cn", "Admins", "name", "Rule Admins", "objectSid", sid);

                var group = new SecurityGroup(new DirectoryEntry(CAdsPath.Resolve("LDAP://" + strDn)));

                Assert.Equal("S-1-5-21-7-8-9-3001", group.Sid);
                Assert.Equal("Rule Admins", group.DisplayName);
                // The description is a canonical path: DC=er,DC=test becomes "er.test", followed
                // by the OU name and the group's CN.
                Assert.Equal("er.test/" + directory.Name + "/Admins", group.Description);
            }
        }
    }
}
