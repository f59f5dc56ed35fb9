using System.Windows;

namespace UsbFlashDrivesControl
{
    public partial class App : Application
    {
        /// <summary>
        /// The setup's own version, which is the version of the program it installs.
        /// </summary>
        public static readonly string ApplicationVersion = typeof(App).Assembly.GetName().Version.ToString();
    }
}
