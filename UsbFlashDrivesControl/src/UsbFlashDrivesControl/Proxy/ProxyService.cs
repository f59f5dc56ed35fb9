/*
 * Reads and writes machine-wide registry settings for a client: per-type denial of read, write and
 * execute under a policy key, a start-with-Windows entry and an inverted-colour flag. It also
 * saves a shortcut. Every public call but Subscribe goes through Run. Nothing happens until this
 * instance's session has subscribed, and an exception becomes a logged error and a false or null
 * result.
 */
using System;
using System.IO;
using IWshRuntimeLibrary;
using Microsoft.Win32;

namespace UsbFlashDrivesControl.Proxy
{
    /// <summary>
    /// WCF makes one instance for each session; only a session that has called Subscribe is served.
    /// </summary>
    public class ProxyService : IProxy
    {
        private const string LocalMachine = @"HKEY_LOCAL_MACHINE\";
        private const string PolicyKey = @"SOFTWARE\Policies\Microsoft\Windows\RemovableStorageDevices\{53f5630d-b6bf-11d0-94f2-00a0c91efb8b}";
        private const string RunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
        private const string SettingsKey = @"SOFTWARE\VelriLor.org\USB Flash Drives Control";
        private const string ProductName = "USB Flash Drives Control";
        /// <summary>
        /// Set only by Subscribe and never cleared, so it gates every later call on this instance.
        /// </summary>
        private bool m_Subscribed;

        public bool Subscribe()
        {
            return m_Subscribed = true;
        }

        public Profile GetProfile()
        {
            // A missing value reads as not set, so with no policy values the profile allows all
            // three; Deny_Write = 1 gives Write false.
            return Run(() => new Profile { Read = !IsSet(PolicyKey, "Deny_Read"), Write = !IsSet(PolicyKey, "Deny_Write"), Execute = !IsSet(PolicyKey, "Deny_Execute") });
        }

        public bool SetProfile(Profile profile)
        {
            // Set returns true or throws, so all three are written unless one throws; then Run
            // returns false and the values written before it stay.
            return Run(() => Set(PolicyKey, "Deny_Read", !profile.Read) && Set(PolicyKey, "Deny_Write", !profile.Write) && Set(PolicyKey, "Deny_Execute", !profile.Execute));
        }

        public bool GetAutoStart()
        {
            // Any value counts as auto-start on, whatever it holds.
            return Run(() => Registry.GetValue(LocalMachine + RunKey, ProductName, null) != null);
        }

        public bool SetAutoStart(string path, bool value)
        {
            return Run(() =>
            {
                using (var key = Registry.LocalMachine.CreateSubKey(RunKey))
                {
                    // Quoting keeps a path with spaces as one command; DeleteValue's false
                    // argument makes removing an absent entry no error.
                    if (value) key.SetValue(ProductName, "\"" + path + "\"");
                    else key.DeleteValue(ProductName, false);
                }
                return true;
            });
        }

        public bool GetInvertColor()
        {
            return Run(() => IsSet(SettingsKey, "InvertColor"));
        }

        public bool SetInvertColor(bool value)
        {
            return Run(() => Set(SettingsKey, "InvertColor", value));
        }

        public bool CreateShortcut(string path, string shortcutFolder)
        {
            return Run(() =>
            {
                var shortcut = (IWshShortcut)new WshShell().CreateShortcut(Path.Combine(shortcutFolder, ProductName + ".lnk"));
                shortcut.TargetPath = path;
                shortcut.WorkingDirectory = Path.GetDirectoryName(path);
                shortcut.Description = ProductName;
                shortcut.Save();
                return true;
            });
        }

        /// <summary>
        /// Runs an operation for a subscribed session; a failure is logged and gives the default.
        /// </summary>
        private T Run<T>(Func<T> operation)
        {
            // default(T) is false for the bool calls and null for GetProfile.
            if (!m_Subscribed) return default(T);
            try
            {
                return operation();
            }
            catch (Exception exception)
            {
                Log.Log.Write(exception.Message, Log.MessageType.Error);
                return default(T);
            }
        }

        private static bool IsSet(string key, string name)
        {
            // Equals compares the boxed value with the int 1, so only a DWORD of 1 counts; 0, a
            // missing value or key (null), or a string "1" give false.
            return Equals(Registry.GetValue(LocalMachine + key, name, null), 1);
        }

        private static bool Set(string key, string name, bool value)
        {
            // A failed write throws instead of returning false, and Run turns that into false.
            Registry.SetValue(LocalMachine + key, name, value ? 1 : 0, RegistryValueKind.DWord);
            return true;
        }
    }
}
