/*
 * Round-trips rules that hold every concrete action and filter type through the settings loader,
 * and checks cloning. AllOf finds the types by reflection in the assemblies of the given types,
 * keeps only leaf classes with a parameterless constructor, and makes one instance of each.
 * RulesOfEveryType pairs each action with a condition and an exception filter and adds one
 * disabled rule holding every filter.
 */
using System;
using System.IO;
using System.Linq;
using C2Common;
using ER.Engine.Settings;
using ER.Shared.Settings;
using ER.Shared.Settings.Filters;
using Settings;
using Xunit;

namespace Settings.Tests
{
    public class ModelTests
    {
        static T[] AllOf<T>(params Type[] assemblyTypes)
        {
            Type[] types = assemblyTypes.SelectMany(t => t.Assembly.GetTypes())
                .Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && t.GetConstructor(Type.EmptyTypes) != null).ToArray();
            // Base classes such as FilterUser are never stored themselves.
            return types.Where(t => !types.Any(other => other.BaseType == t)).Select(t => (T)Activator.CreateInstance(t)).ToArray();
        }

        static RulesSettings RulesOfEveryType()
        {
            IRuleActionDesc[] actions = AllOf<IRuleActionDesc>(typeof(RuleDesc), typeof(IRule));
            Filter[] filters = AllOf<Filter>(typeof(RuleDesc), typeof(Filter));
            // These lower bounds fail the test if the reflection search finds too few types.
            Assert.True(actions.Length >= 16 && filters.Length >= 20);

            return new RulesSettings(actions.Select((action, i) =>
            {
                var rule = new RuleDesc("Rule " + i, true);
                rule.Actions.Add(action);
                // The modulo wraps the filter index: with 20 filters, rule 22 takes condition 2
                // and exception 9.
                rule.Conditions.Add(filters[i % filters.Length]);
                rule.Exceptions.Add(filters[(i + 7) % filters.Length]);
                return rule;
            }).Concat(new[] { new RuleDesc("Filters", false) { Conditions = new FilterCollection(filters) } }), new CategoryList());
        }

        [Fact]
        public void RulesOfEveryActionAndFilterTypeReadBackEqual()
        {
            string tenant = "model-test-" + Guid.NewGuid();
            // A unique tenant name keeps this file apart from real settings; the finally block
            // deletes its folder even when an assertion fails.
            var loader = new CSettingsLoaderT<RulesSettings>("ExchangeRules.3.xml", tenant);
            try
            {
                RulesSettings written = RulesOfEveryType();
                loader.Store(written);
                RulesSettings read = loader.Load();

                Assert.Equal(written.Rules.Length, read.Rules.Length);
                // Compares each rule's first action type in order; a rule with no actions, like
                // the filters rule, gives null on both sides.
                Assert.Equal(written.Rules.Select(r => r.Actions.Select(a => a.GetType()).FirstOrDefault()), read.Rules.Select(r => r.Actions.Select(a => a.GetType()).FirstOrDefault()));
                Assert.True(CDataContractObjectsComparator<RulesSettings>.CompareObjects(written, read));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(loader.GetConfFilePath()), true);
            }
        }

        [Fact]
        public void ACloneIsADeepCopyWithANewIdAndTheCreatorRole()
        {
            RuleDesc rule = RulesOfEveryType().Rules.First(r => r.Actions.Count > 0);

            // Clearing the clone's actions while the original still has one shows the action list
            // is not shared.
            RuleDesc clone = rule.Clone("role-1");
            clone.Actions.Clear();

            Assert.NotEqual(rule.ID, clone.ID);
            Assert.Equal("role-1", clone.CreatorRoleId);
            Assert.Equal(rule.Name, clone.Name);
            Assert.Single(rule.Actions);
        }
    }
}
