using ER.Shared.Settings.Filters;

namespace ER.Shared.Settings
{
    /// <summary>
    /// A rule: when it is active and its conditions hold and no exception does, its actions run.
    /// </summary>
    public interface IRule
    {
        string ID { get; }

        string Name { get; }

        bool Active { get; }

        CRuleActionsContainer Actions { get; }

        FilterCollection Conditions { get; }

        FilterCollection Exceptions { get; }
    }
}
