namespace ER.Engine.Common
{
	/// <summary>
	/// lists all supported binding types - http, namedpipes and net.tcp 
	/// </summary>
	public enum EnumClientBindingType
	{
		/// <summary>
		/// Member names are used as they stand.
		/// </summary>
		bindingHttp,

		biningNamedPipes,

		bidingNetTcp
	};
}
