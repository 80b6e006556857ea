/*
 * Gathers the group DNs named by group-membership filters across a set of filter collections and
 * registers them with the groups cache in one call, so that membership can later be answered from
 * the cache.
 */
using System.Collections.Generic;
using System.Linq;
using ER.Shared.Settings.Filters;

namespace ER.Shared.RulesProcessor.Cache
{
    /// <summary>
    /// Registers with the groups cache every group that a "member of group" filter names, in
    /// nested filter collections too.
    /// </summary>
    public class CCacheGroupsRegistrar
    {
        public void Proceed(IAdGroupsCache groupsCache, IEnumerable<FilterCollection> filters)
        {
            // Null collections are skipped and repeated DNs are passed once.
            groupsCache.RegisterGroupsByDnSync(filters.Where(f => f != null).SelectMany(Groups).Distinct().ToArray());
        }

        private static IEnumerable<string> Groups(Filter filter)
        {
            FilterUserIsMemberOfGroup group = filter as FilterUserIsMemberOfGroup;
            if (group != null && group.DistinguishedName != null)
            {
                return new[] { group.DistinguishedName.ToString() };
            }
            FilterNot negation = filter as FilterNot;
            if (negation != null)
            {
                // A negated group filter still needs its group's members, so negations are
                // followed.
                return Groups(negation.Filter);
            }
            IEnumerable<Filter> children = filter as IEnumerable<Filter>;
            return children == null ? Enumerable.Empty<string>() : children.SelectMany(Groups);
        }
    }
}
