/*
 * Security-role snapshot whose constructor passes all ids, deleted ids, new roles and changed
 * roles straight to the generic base.
 */
namespace ER.Engine.Common
{
	using Settings;
	using Settings.Security;

	public class SecurityRolesSnapshot : ItemsSnapshotT<SecurityRole>
	{
		public SecurityRolesSnapshot(string[] allRolesIds, string[] deletedRolesIds, SecurityRole[] newRoles, SecurityRole[] changedRoles)
			: base(allRolesIds, deletedRolesIds, newRoles, changedRoles)
		{
		}
	}
}
