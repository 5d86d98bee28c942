/*
 * Wraps Criptografador with the key in Seguranca.SenhaCriptografia, keeping its text output as
 * UTF-8 bytes; Descriptografar reverses Criptografar. It also hashes files.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Symelix.CCR.Utilitarios;

namespace Validador.Core.Util
{
    public static class HelperCriptografia
    {
        public static byte[] Criptografar(string texto)
        {
            return Encoding.UTF8.GetBytes(Criptografador.Criptografar(texto, Seguranca.SenhaCriptografia, false));
        }

        public static string Descriptografar(byte[] dados)
        {
            return Criptografador.Descriptografar(Encoding.UTF8.GetString(dados), Seguranca.SenhaCriptografia, false);
        }

        public static string GerarHashDeArquivo(string caminho)
        {
            using (var sha = SHA256.Create())
            using (var arquivo = File.OpenRead(caminho))
            {
                // SHA-256 of the whole file as 64 uppercase hex digits, with BitConverter's dashes
                // removed.
                return BitConverter.ToString(sha.ComputeHash(arquivo)).Replace("-", "");
            }
        }
    }
}
