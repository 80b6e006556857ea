namespace C2Common
{
    /// <summary>
    /// Marker for a command object sent between the parts of a UI and dispatched on its type.
    /// </summary>
    public interface ICmd
    {
    }
}
