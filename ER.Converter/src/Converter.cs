namespace ER.Converter
{
    /// <summary>
    /// Converts every old rules file under a settings folder through CSettingsConverter, its
    /// messages (errors included, as CSettingsConverter reports them) going to the log's info line.
    /// </summary>
    public class Converter
    {
        public void UpdateSettings(string strDirectory, IConversionLog log)
        {
            new CSettingsConverter(strDirectory) { LogAction = log.LogInfoMessage }.ConvertAll();
        }
    }
}
