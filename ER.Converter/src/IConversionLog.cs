namespace ER.Converter
{
    /// <summary>
    /// Where a caller of Converter.UpdateSettings receives the conversion's messages.
    /// </summary>
    public interface IConversionLog
    {
        void LogErrorMessage(string strMessage);

        void LogInfoMessage(string strMessage);
    }
}
