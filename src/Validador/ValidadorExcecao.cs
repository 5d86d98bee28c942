/*
 * Base class of DllCorrompidaExcecao and DownloadXmlExcecao; its constructors only forward to
 * System.Exception.
 */
using System;

namespace Validador
{
    public class ValidadorExcecao : Exception
    {
        public ValidadorExcecao(string message, Exception exception) : base(message, exception)
        {
          
        }

        public ValidadorExcecao(string message) : base(message)
        {

        }
    }
}
