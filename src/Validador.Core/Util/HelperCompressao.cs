/*
 * Writes each given file as an entry of one zip protected by a fixed password. Each file is read
 * through StreamWithProgress, so the caller's handler hears about every block read. Another thread
 * can call ForcarParadaCompressao to stop the copy between blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Validador.Core.Util
{
    /// <summary>
    /// Writes password-protected zips (Seguranca.SenhaCompressao).
    /// </summary>
    public class HelperCompressao
    {
        /// <summary>
        /// Set from another thread by ForcarParadaCompressao. It is volatile so that the copy loop
        /// sees the change.
        /// </summary>
        volatile bool _pararCompressao;

        /// <param name="arquivos">Entry name in the zip to the path of the file it holds.</param>
        public void ZiparArquivos(string caminhoZip, Dictionary<string, string> arquivos, EventHandler<StreamWithProgress.ProgressChangedEventArgs> progresso)
        {
            // Reset at the start so that a stop asked for in an earlier run does not end this one;
            // a stop asked for before this line is lost.
            _pararCompressao = false;
            var buffer = new byte[81920];

            using (var zip = new ZipOutputStream(File.Create(caminhoZip)))
            {
                zip.Password = Seguranca.SenhaCompressao;
                foreach (var arquivo in arquivos)
                {
                    zip.PutNextEntry(new ZipEntry(arquivo.Key));

                    using (var origem = new StreamWithProgress(File.OpenRead(arquivo.Value)))
                    {
                        // Each file gets a fresh wrapper, so the progress it reports is for the
                        // current file only, not for the whole zip.
                        origem.ProgressChanged += progresso;
                        int lidos;
                        while ((lidos = origem.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            // Checked after a block is read and before it is written; the
                            // exception leaves through the using blocks, which dispose both
                            // streams.
                            if (_pararCompressao)
                                throw new OperationCanceledException("Compressão interrompida.");
                            zip.Write(buffer, 0, lidos);
                        }
                    }
                    zip.CloseEntry();
                }
            }
        }

        public void ForcarParadaCompressao()
        {
            _pararCompressao = true;
        }
    }
}
