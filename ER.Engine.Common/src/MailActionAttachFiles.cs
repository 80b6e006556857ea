/*
 * Data contracts for an action that adds files to a message. Each EmailAttachmentAdded carries a
 * file path, an optional content ID and the file's bytes as base64 text, read either from a
 * composition image or directly from disk. MailActionAddAttachments groups them into an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
 
namespace ER.Engine.Common
{
 [DataContract (Namespace = "http://www.calnelia.com")]
 public class EmailAttachmentAdded
 {
  [DataMember]
  public string FilePath {get; set;}

  [DataMember]
  public string ContentID {get; set;}

  [DataMember]
  public string Payload { get; set; }

  public EmailAttachmentAdded()
  {}

  /// <summary>
  /// Uses the image file name as both FilePath and ContentID, and base64-encodes the image bytes
  /// already held in memory.
  /// </summary>
  public EmailAttachmentAdded(ER.Shared.Settings.Disclaimers.CompositionImage image)
  {
   FilePath = image.FileName;
   ContentID = image.FileName;
   Payload = Convert.ToBase64String(image.Payload);
  }

  /// <summary>
  /// Reads the whole file during construction, so a missing or unreadable file throws from
  /// File.ReadAllBytes. ContentID stays null.
  /// </summary>
  public EmailAttachmentAdded(string strFilePath)
  {
   FilePath = strFilePath;
   byte[] rawbytes = File.ReadAllBytes(strFilePath);
   Payload = Convert.ToBase64String(rawbytes);
  }

  public EmailAttachmentAdded(string strFilePath, string strContentID)
  {
   FilePath = strFilePath;
   ContentID = strContentID;
   byte[] rawbytes = File.ReadAllBytes(strFilePath);
   Payload = Convert.ToBase64String(rawbytes);
  }
 }


 [DataContract (Namespace = "http://www.calnelia.com")]
 public class MailActionAddAttachments : IMailAction
 {
  [DataMember]
  public EmailAttachmentAdded[] Attachments{get;set;}

  public MailActionAddAttachments()
  {}

  /// <summary>
  /// Copies the sequence into an array at once, so later changes to the source are not seen. A null
  /// sequence throws.
  /// </summary>
  public MailActionAddAttachments(IEnumerable<EmailAttachmentAdded> listAttachments)
  {
   Attachments = listAttachments.ToArray();
  }
 }
}
