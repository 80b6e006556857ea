namespace PhrasesEditor
{
    /// <summary>
    /// The last clipboard action: phrases cut or copied, or pasted since.
    /// </summary>
    internal enum EnumeActionType
    {
        Cut,
        Copy,
        Paste
    }
}
