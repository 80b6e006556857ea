namespace ER.Shared.Settings.Disclaimers
{
    /// <summary>
    /// A section of a disclaimer layout: its label, whether it is shown, its content and options.
    /// </summary>
    public interface ICompositionSection
    {
        string DisplayName { get; }

        bool Visible { get; set; }

        string Content { get; set; }

        CompositionSectionOptions Options { get; set; }
    }
}
