namespace Common
{
    /// <summary>
    /// Marks an object as changed since it was last saved; hosts share one indicator with their parts.
    /// </summary>
    public class CDirtyIndicator
    {
        public bool IsDirty { get; set; }
    }
}
