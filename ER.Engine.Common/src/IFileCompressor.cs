/*
 * Service contract for compressing either a file given by its path or a byte array in memory.
 */
using System;
using System.ServiceModel;

namespace ER.Engine.Common
{
	[ServiceContract]
#pragma warning disable CC0038
	public interface IFileCompressor
	{
		[OperationContract]
		String CompressFile(String strFilePath);

		[OperationContract]
		byte[] CompressData(byte[] data);
	}
}
