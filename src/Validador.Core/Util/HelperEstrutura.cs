/*
 * Builds the program's folder paths under the user's local application data, and checks, creates
 * and empties those folders. Every path is recomputed on each read.
 */
using System;
using System.IO;
using System.Linq;

namespace Validador.Core.Util
{
    /// <summary>
    /// The program's local folders, under the user's local application data.
    /// </summary>
    public static class HelperEstrutura
    {
        public static string DirBase => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ValidadorLFE");
        public static string DirTemp => Path.Combine(DirBase, "Temp");
        public static string DirLog => Path.Combine(DirBase, "Log");
        public static string DirDadosEncrypt => Path.Combine(DirBase, "Dados");
        public static string DirValidados => Path.Combine(DirBase, "Validados");
        public static string DirBin => Path.Combine(DirBase, "Bin");
        public static string PathArquivoLogValidacao => Path.Combine(DirLog, "LogValidacao.txt");

        /// <summary>
        /// DirBase is not listed; creating a subfolder also creates its parent.
        /// </summary>
        static string[] Diretorios => new[] { DirTemp, DirLog, DirDadosEncrypt, DirValidados, DirBin };

        public static bool VerificarEstruturaPastasLocais()
        {
            // True only when all five subfolders exist.
            return Diretorios.All(Directory.Exists);
        }

        public static void CriarEstruturaPastasLocais()
        {
            // CreateDirectory does nothing for a folder that already exists, so repeating the call
            // is harmless.
            foreach (var diretorio in Diretorios)
                Directory.CreateDirectory(diretorio);
        }

        /// <summary>
        /// Files still in use are left behind.
        /// </summary>
        public static void TentarDeletarArquivosDoDiretorio(string diretorio)
        {
            foreach (var arquivo in Directory.GetFiles(diretorio))
            {
                try
                {
                    // Only IOException is swallowed; any other exception, such as
                    // UnauthorizedAccessException, stops the loop.
                    File.Delete(arquivo);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
