namespace ER.Engine.Settings
{
	/// <summary>
	/// A queued notice that settings changed on another server, with that server's URL.
	/// </summary>
	interface ISettingsUpdaterCommand
	{
		string SourceServerUrl { get; }
	}
}
