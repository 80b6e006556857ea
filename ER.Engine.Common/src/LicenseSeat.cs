/*
 * Data contract for one licensed seat, identified only by the user name holding it.
 */
using System.Runtime.Serialization;
 
namespace ER.Engine.Common
{
 [DataContract (Namespace = "http://www.calnelia.com")]
 public class LicenseSeat
  {
  [DataMember]
  public string UserName { get; set; }

  public LicenseSeat()
  { }

  public LicenseSeat(string strUserName)
  {
   UserName = strUserName;
  }
 }
}
