using System;
using ER.SDK;
using Settings;
using Settings.Advanced;

namespace ER.SDK.Example
{
    /// <summary>
    /// Calls the engine's settings storage through the SDK client: Echo, the advanced settings'
    /// tenants, and the rules of the tenant named on the command line (the default tenant without
    /// one).
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string strTenant = args.Length > 0 ? args[0] : string.Empty;
            using (var client = new SettingsStorageClient("SettingsStorage"))
            {
                // The engine answers clients of version 2.6.0.0 or later.
                Console.WriteLine("Echo: " + client.Echo("2.6.0.0"));

                AdvancedSettings advanced = client.DownloadAdvancedSettings();
                Console.WriteLine("Tenants: " + (advanced.Tenants?.Count ?? 0));
                foreach (Tenant tenant in advanced.Tenants ?? new TenantsCollection())
                {
                    Console.WriteLine("  '{0}': {1} {2} '{3}'", tenant.Name, tenant.LdapPropertyName, tenant.ComparisonType, tenant.PropertyValue);
                }

                RuleDesc[] rules = client.DownloadRules(strTenant);
                Console.WriteLine("Rules of '{0}': {1}", strTenant, rules.Length);
                foreach (RuleDesc rule in rules)
                {
                    Console.WriteLine("  {0} ({1})", rule.Name, rule.Active ? "active" : "inactive");
                }
            }

            return 0;
        }
    }
}
