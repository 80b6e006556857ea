namespace ER.Shared.Html
{
    /// <summary>
    /// One piece of a split HTML document; the pieces in order joined again give the document.
    /// </summary>
    public interface IPositionedTextFragment
    {
        string Value { get; }
    }
}
