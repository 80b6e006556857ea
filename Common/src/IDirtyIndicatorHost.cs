namespace Common
{
    /// <summary>
    /// An object whose changes are recorded in a dirty indicator that its owner hands in.
    /// </summary>
    public interface IDirtyIndicatorHost
    {
        CDirtyIndicator DirtyIndicator { get; set; }
    }
}
