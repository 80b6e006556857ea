/*
 * Defines email status codes: Unknown is 0, UpdateOutlook 1, CreateNew 2.
 */
namespace SentItemsUpdater.Service
{
  using SentItemsUpdaterSupport;
  public enum EEmailStatus : int { Unknown=0, UpdateOutlook, CreateNew };
}
