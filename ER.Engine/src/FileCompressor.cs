/*
 * Zips files and byte arrays through CZipper, and turns every exception from the work into a
 * FaultException that carries only the exception message. CompressData writes the bytes to a
 * temporary file and passes it to CompressFile. It then reads the zip back and deletes both files.
 */
using System;
using System.ServiceModel;
using ER.Native.Lib.Interop;
using System.IO;

namespace ER.Engine
{
    public class FileCompressor : ER.Engine.Common.IFileCompressor
    {
        public FileCompressor()
        {
        }

        public string CompressFile(string strFilePath)
        {
            try
            {
                // The archive is written beside the source with its extension changed, so 'a.tmp'
                // yields 'a.zip' in the same folder.
                string strResult = Path.ChangeExtension(strFilePath, "zip");
                CZipper.CompressFile(strFilePath, strResult);
                return strResult;
            }
            catch (Exception x)
            {
                throw new FaultException(x.Message);
            }
        }

        public byte[] CompressData(byte[] data)
        {
            try
            {
                string strSourceFilePath = Path.GetTempFileName();
                File.WriteAllBytes(strSourceFilePath, data);

                string strCompresedFilePath = CompressFile(strSourceFilePath);
                byte[] compressedFile = File.ReadAllBytes(strCompresedFilePath);
                // A failed delete is only logged, so the compressed bytes are still returned.
                try
                {
                    File.Delete(strCompresedFilePath);
                    File.Delete(strSourceFilePath);
                }
                catch (Exception x)
                {
                    CEngineState.Instance.LogFile.LogException(x, "Delete temporary FileCompressor file error");
                }

                return compressedFile;
            }
            catch (Exception x)
            {
                throw new FaultException(x.Message);
            }
        }
    }
}
