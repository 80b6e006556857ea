namespace ER.Engine.Common
{
	/// <summary>
	/// lists all possible authentication modes when using .NET remoting port
	/// </summary>
	public enum EnumClientAuthenticationMode
	{
		/// <summary>
		/// The modes a client can use to authenticate to the service.
		/// </summary>
		None,

		Windows,

		External,
		Certificate
	};
}
