namespace SentItemsUpdater.Service
{
  using SentItemsUpdater.Support;
  public enum EEmailStatus : int { Unknown=0, UpdateOutlook, CreateNew };
}
