/*
 * Enum of five mail fields with explicit consecutive values from 0 to 4; they are plain values,
 * not flags.
 */
namespace Settings.Filters
{
    public enum EnumFilterDiagnosticMailField
    {
        fieldSubject = 0x00,         
        fieldSender = 0x01,          
        fieldRecipient = 0x02,       
        fieldBody = 0x03,            
        fieldAttachments = 0x04,
    } 
}
