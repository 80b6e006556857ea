/*
 * Contract for processing one mail item under the given updater settings.
 */
namespace SentItemsUpdater.Interface
{
    public interface ISentItemsUpdater
    {
        void Proceed(CMailData mailData, CUpdaterSettings updaterSettings);
    }
}
