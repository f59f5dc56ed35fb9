/*
 * Drives the setup window. The options bound to it choose which install steps run. Install
 * replaces the window content with a same-version notice or a log of what was done. The program is
 * unpacked from an embedded compressed resource, and then shortcuts and auto-start are handled by
 * an in-process ProxyService.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using UsbFlashDrivesControl.Data;
using UsbFlashDrivesControl.Proxy;
using UsbFlashDrivesControl.Utils;

namespace UsbFlashDrivesControl
{
    public partial class MainWindow : Window
    {
        private readonly SetupOptions m_Options = new SetupOptions();

        public MainWindow()
        {
            InitializeComponent();
            DataContext = m_Options;
        }

        /// <summary>
        /// Installs the program and replaces the options with the log, or with the same-version message.
        /// </summary>
        private void OnInstall(object sender, RoutedEventArgs e)
        {
            var target = Path.Combine(m_Options.InstallationFolder, "UsbFlashDrivesControl.exe");
            // An existing file with exactly the setup's version is left alone; any other version
            // is overwritten.
            if (File.Exists(target) && AssemblyName.GetAssemblyName(target).Version.ToString() == App.ApplicationVersion)
            {
                Content = new DataSameVersion();
                return;
            }

            var data = new DataLog();
            try
            {
                Directory.CreateDirectory(m_Options.InstallationFolder);
                Expand.UncompressResource("UsbFlashDrivesControl.exe.gz", target);
                data.Log.Add("Installed " + target);
                var proxy = new ProxyService();
                // Without this every proxy call returns false without acting.
                proxy.Subscribe();
                // Proxy failures come back as false, not exceptions, so a failed step is logged
                // and the rest still run; only a failure before this point skips them.
                if (m_Options.CheckShortcutDesktop) AddStep(data, "Desktop shortcut", proxy.CreateShortcut(target, Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory)));
                if (m_Options.CheckShortcutStartMenu) AddStep(data, "Start Menu shortcut", proxy.CreateShortcut(target, Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms)));
                if (m_Options.CheckAutoStart) AddStep(data, "Start with Windows", proxy.SetAutoStart(target, true));
            }
            catch (Exception exception)
            {
                data.Log.Add("Installing " + target + " failed: " + exception.Message);
            }
            Content = data;
        }

        private static void AddStep(DataLog data, string step, bool done)
        {
            data.Log.Add(step + (done ? " created" : " failed"));
        }
    }
}
