using System;
using System.Runtime.Serialization;

namespace ER.Engine.Common
{
	/// <summary>
	/// Fault that is sent back if security causes an exception
	/// </summary>
	[DataContract]
	public class SecurityFault
	{
		[DataMember]
		public String Message { get; set; }

		public SecurityFault()
		{
		}

		/// <summary>
		/// Only the exception message is sent; the stack trace and inner exceptions stay on the
		/// server.
		/// </summary>
		public SecurityFault(Exception ex)
		{
			this.Message = ex.Message;
		}
	}
}
