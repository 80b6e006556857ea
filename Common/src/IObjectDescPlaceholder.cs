namespace Common
{
    /// <summary>
    /// Marks the property-grid description of a placeholder.
    /// </summary>
    public interface IObjectDescPlaceholder
    {
    }
}
