namespace C2WinUI
{
    /// <summary>
    /// A window whose placement CPersistWindowState keeps under PersistWindowID.
    /// </summary>
    public interface IPersistWindow
    {
        string PersistWindowID { get; }
    }
}
