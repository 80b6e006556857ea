/*
 * Enum of two sources for attachment files, numbered 0 and 1 by default.
 */
namespace Settings
{
    public enum EnumAttachmentFilesSource
    {
        sourceHotFolder,
        sourceFixedFiles
    }
}
