/*
 * Appends timestamped, severity-tagged lines to a shared log file under the common application
 * data folder. Each call opens, writes, flushes and closes the file.
 */
using System;
using System.IO;

namespace UsbFlashDrivesControl.Log
{
    public static class Log
    {
        internal static readonly string LogFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
            , "VelriLor.org", "logs", "usbc.txt");
        private static StreamWriter m_LogWriter;

        public static void Write(string message, MessageType messageType)
        {
            // The directory is created first, because opening the StreamWriter fails when the
            // folder is missing.
            Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
            try
            {
                m_LogWriter = new StreamWriter(LogFile, true);
                // Each entry reads "time - LEVEL - message", followed by an extra blank line.
                m_LogWriter.WriteLine("{0} - {1} - {2}{3}", DateTime.Now, messageType.ToString().ToUpperInvariant(), message, Environment.NewLine);
                m_LogWriter.Flush();
            }
            finally
            {
                if (m_LogWriter != null)
                {
                    m_LogWriter.Close();
                }
            }
        }
    }
}
