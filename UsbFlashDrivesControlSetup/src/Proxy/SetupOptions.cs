/*
 * Carries the installer's choices as settable properties. The defaults turn on all three shortcut
 * and startup options and point the install folder under Program Files.
 */
using System;
using System.IO;

namespace UsbFlashDrivesControl.Proxy
{
    public class SetupOptions
    {
        /// <summary>
        /// The folder path is resolved once, when the object is created.
        /// </summary>
        private string m_InstallationFolder = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ProgramFiles ), "USB Flash Drives Control" );
        private bool m_CheckShortcutDesktop = true;
        private bool m_CheckShortcutStartMenu = true;
        private bool m_CheckAutoStart = true;

        public string InstallationFolder { get { return m_InstallationFolder; } set { m_InstallationFolder = value; } }
        public bool CheckShortcutDesktop { get { return m_CheckShortcutDesktop; } set { m_CheckShortcutDesktop = value; } }
        public bool CheckShortcutStartMenu { get { return m_CheckShortcutStartMenu; } set { m_CheckShortcutStartMenu = value; } }
        public bool CheckAutoStart { get { return m_CheckAutoStart; } set { m_CheckAutoStart = value; } }
        /// <summary>
        /// This has no default, so it stays zero until a caller sets it.
        /// </summary>
        public int  ParentProcessId { get; set; }
    }
}
