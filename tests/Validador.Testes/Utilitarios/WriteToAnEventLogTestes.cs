/*
 * Points Mono's event log at a temporary local folder through MONO_EVENTLOG_TYPE and writes a
 * message with WriteToAnEventLog.gravar. It then reads the last Application entry to check its
 * text, type, source and event id.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Symelix.CCR.Utilitarios;
using Xunit;

namespace Validador.Testes.Utilitarios
{
    public class WriteToAnEventLogTestes
    {
        [Fact]
        public void ErroGravadoNoRegistroDeEventos()
        {
            string pasta = Path.Combine(Path.GetTempPath(), "eventlog-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + pasta);
            WriteToAnEventLog.gravar("falha ao validar livro");
            // The newest entry in the Application log is taken to be the one just written, since
            // the folder starts empty.
            var entrada = new EventLog("Application").Entries.Cast<EventLogEntry>().Last();
            Assert.Equal("falha ao validar livro", entrada.Message);
            Assert.Equal(EventLogEntryType.Error, entrada.EntryType);
            Assert.Equal("Portal Nota Legal", entrada.Source);
            Assert.Equal(234, entrada.InstanceId);
            Directory.Delete(pasta, true);
        }
    }
}
