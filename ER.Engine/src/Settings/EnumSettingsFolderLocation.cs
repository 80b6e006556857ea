/*
 * Lists settings folder locations, with locationDefault explicitly set to zero.
 */
namespace ER.Engine.Settings
{
	public enum EnumSettingsFolderLocation
	{
		locationDefault = 0,
		locationRemoteAccess,
		locationExport,
		locationImport
	}
}
