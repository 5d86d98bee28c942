/*
 * Exception type deriving from ValidadorExcecao, so a catch of ValidadorExcecao also catches it.
 */
using System;

namespace Validador
{
    public class DownloadXmlExcecao : ValidadorExcecao
    {
        /// <summary>
        /// Keeps the causing exception as InnerException.
        /// </summary>
        public DownloadXmlExcecao(string message, Exception exception) : base(message, exception)
        {

        }

        public DownloadXmlExcecao(string message) : base(message)
        {

        }
    }
}
