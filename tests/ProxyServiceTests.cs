/*
 * Checks ProxyService against the real registry and file system: the hosted TCP service, round
 * trips of each setting, shortcut saving with its logged failure, and assembly resolution. The
 * registry tests end by restoring each setting to its permissive or off value.
 */
using System;
using System.IO;
using System.ServiceModel;
using Costura;
using Microsoft.Win32;
using UsbFlashDrivesControl.Proxy;
using Xunit;

namespace UsbFlashDrivesControl.Tests
{
    public class ProxyServiceTests
    {
        /// <summary>
        /// Must match the service's policy key joined to HKEY_LOCAL_MACHINE, since the asserts read
        /// the raw values there.
        /// </summary>
        private const string PolicyKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Policies\Microsoft\Windows\RemovableStorageDevices\{53f5630d-b6bf-11d0-94f2-00a0c91efb8b}";

        private static ProxyService Subscribed()
        {
            var proxy = new ProxyService();
            proxy.Subscribe();
            return proxy;
        }

        [Fact]
        public void HostServesOnlySubscribedChannels()
        {
            var host = Program.OpenHost();
            var factory = new ChannelFactory<IProxy>(new NetTcpBinding(), Program.Address);
            try
            {
                var client = factory.CreateChannel();
                Assert.True(client.Subscribe());
                // The asserts expect members left unset in a Profile to mean allowed, so only
                // Write is denied here.
                Assert.True(client.SetProfile(new Profile { Write = false }));
                var profile = client.GetProfile();
                Assert.True(profile.Read && !profile.Write && profile.Execute);

                // A second channel gets its own service instance, which has not subscribed, so its
                // calls return false or null.
                var other = factory.CreateChannel();
                Assert.False(other.SetInvertColor(true));
                Assert.Null(other.GetProfile());
                // Puts the machine back to the permissive profile.
                Assert.True(client.SetProfile(new Profile()));
            }
            finally
            {
                factory.Close();
                host.Close();
            }
        }

        [Fact]
        public void SettingsAreWrittenReadBackAndCleared()
        {
            var proxy = Subscribed();
            Assert.True(proxy.SetProfile(new Profile { Read = false, Execute = false }));
            // Stored flags are the inverse of the profile: Read false gives Deny_Read 1, and the
            // untouched Write gives Deny_Write 0.
            Assert.Equal(1, Registry.GetValue(PolicyKey, "Deny_Read", null));
            Assert.Equal(0, Registry.GetValue(PolicyKey, "Deny_Write", null));
            var profile = proxy.GetProfile();
            Assert.True(!profile.Read && profile.Write && !profile.Execute);
            proxy.SetProfile(new Profile());
            Assert.True(proxy.GetProfile().Read);

            Assert.True(proxy.SetAutoStart("/opt/usbc.exe", true));
            Assert.Equal("\"/opt/usbc.exe\"", Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Run", "USB Flash Drives Control", null));
            Assert.True(proxy.GetAutoStart());
            proxy.SetAutoStart("/opt/usbc.exe", false);
            Assert.False(proxy.GetAutoStart());

            Assert.True(proxy.SetInvertColor(true));
            Assert.True(proxy.GetInvertColor());
            proxy.SetInvertColor(false);
            Assert.False(proxy.GetInvertColor());
        }

        [Fact]
        public void CreateShortcutSavesTheShortcutOrLogsItsFailure()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var logs = Path.GetDirectoryName(Log.Log.LogFile);
            // Removing old logs keeps earlier entries out of the file read below.
            if (Directory.Exists(logs)) Directory.Delete(logs, true);
            var proxy = Subscribed();
            // The folder does not exist yet, so saving fails; the assert expects the logged error
            // to name the folder.
            Assert.False(proxy.CreateShortcut("/opt/usbc/usbc.exe", folder));
            Assert.Contains(File.ReadAllLines(Log.Log.LogFile), line => line.Contains("ERROR") && line.Contains(folder));

            Directory.CreateDirectory(folder);
            Assert.True(proxy.CreateShortcut("/opt/usbc/usbc.exe", folder));
            // Three lines are expected: the target, its directory, and the product name as
            // description.
            Assert.Equal(new[] { "/opt/usbc/usbc.exe", "/opt/usbc", "USB Flash Drives Control" }, File.ReadAllLines(Path.Combine(folder, "USB Flash Drives Control.lnk")));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ResolveAssemblyReturnsLoadedAssemblyOrNull()
        {
            // A name already loaded resolves to that assembly; an unknown name gives null.
            Assert.Same(typeof(FactAttribute).Assembly, AssemblyLoader.ResolveAssembly(null, new ResolveEventArgs("xunit.core, Version=2.9.3.0")));
            Assert.Null(AssemblyLoader.ResolveAssembly(null, new ResolveEventArgs("no.such.library")));
        }
    }
}
