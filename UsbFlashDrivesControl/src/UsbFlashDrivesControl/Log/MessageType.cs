/*
 * Severity levels whose uppercased names prefix each log entry.
 */
namespace UsbFlashDrivesControl.Log
{
    public enum MessageType
    {
        Error,
        Warning,
        Information
    }
}
