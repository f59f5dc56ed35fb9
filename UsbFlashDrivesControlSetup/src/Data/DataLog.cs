/*
 * Holds an actions-log heading and a list of log lines; the list is created on first read.
 */
using System.Collections.Generic;

namespace UsbFlashDrivesControl.Data
{
    public class DataLog
    {
        private string m_Result = "Actions log:";
        private List< string > m_Log;

        public string Result { get { return m_Result; } set { m_Result = value; } }
        /// <summary>
        /// When nothing has been assigned, the getter creates and keeps an empty list, so reading
        /// never yields null.
        /// </summary>
        public List< string > Log { get { return m_Log ?? ( m_Log = new List<string>() ); } set { m_Log = value; } }
    }
}
