/*
 * Binds the generic items snapshot base to Settings.Category and passes the full id list, the
 * deleted ids and the new and changed categories straight to its constructor.
 */
using ER.Engine.Common;

using Common;

namespace ER.Engine.Common
{
 public class CategoriesSnapshot : Settings.ItemsSnapshotT<Settings.Category>
 {
  public CategoriesSnapshot(string[] allCategoriesIds, string[] deletedCategoriesIds, Settings.Category[] newCategories, Settings.Category[] changedCategories)
   : base(allCategoriesIds, deletedCategoriesIds, newCategories, changedCategories)
  {
  }
 }

}
