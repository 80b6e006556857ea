/*
 * Gives read-only access to the folder path meant for log files.
 */
namespace SentItemsUpdater.Interface
{
    public interface ISentItemsUpdaterEnvironment
    {
        string LogFilesFolderPath
        {
            get;
        }
    }
}
