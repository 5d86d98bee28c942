/*
 * Records a message as an error entry with event ID 234 in the Windows Application event log under
 * a fixed source, registering that source first if it does not exist.
 */
using System.Diagnostics;

namespace Symelix.CCR.Utilitarios
{
    public static class WriteToAnEventLog
    {
        public static void gravar(string sEvento) 
        {

            string sSource;
            string sLog;
    
            sSource = "Portal Nota Legal";
            sLog = "Application";

            if (!EventLog.SourceExists(sSource)) 
                EventLog.CreateEventSource(sSource, sLog);
    
            EventLog.WriteEntry(sSource, sEvento, EventLogEntryType.Error, 234);

        }
    }
}
