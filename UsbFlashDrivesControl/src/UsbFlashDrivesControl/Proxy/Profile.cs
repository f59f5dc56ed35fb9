/*
 * Holds read, write and execute flags that are exchanged through IProxy.
 */
namespace UsbFlashDrivesControl.Proxy
{
    public class Profile
    {
        // Constructors:

        public Profile()
        {
            // A new profile starts with all three permissions enabled.
            Read = true;
            Write = true;
            Execute = true;
        }

        // Properties:

        public bool Read { get; set; }
        public bool Write { get; set; }
        public bool Execute { get; set; }
    }
}
