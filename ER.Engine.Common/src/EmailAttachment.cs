/*
 * Data contract identifying an existing attachment by its index, byte size and file name. The
 * constructor takes these in file name, size, index order.
 */
using System.Runtime.Serialization;

namespace ER.Engine.Common
{
 [DataContract (Namespace = "http://www.calnelia.com")]
 public class EmailAttachment
 {
  [DataMember]
  public int   Index {get;set;}

  [DataMember]
  public long  Size {get;set;}

  [DataMember]
  public string FileName {get;set;}

  public EmailAttachment()
   {}

  public EmailAttachment(string strFileName, long iSize, int iIndex)
  {
   FileName  = strFileName;
   Size     = iSize;
   Index    = iIndex;
  }
 }
}
