/*
 * Builds a notice that the current application version is already installed.
 */
namespace UsbFlashDrivesControl.Data
{
    public class DataSameVersion
    {
        public string Message { get { return string.Format( "It appears that version {0} is already installed", App.ApplicationVersion ); } }
    }
}
