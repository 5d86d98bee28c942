/*
 * Exception type deriving from ValidadorExcecao, so a catch of ValidadorExcecao also catches it.
 */
using System;

namespace Validador
{
    public class DllCorrompidaExcecao : ValidadorExcecao
    {
        /// <summary>
        /// Keeps the causing exception as InnerException.
        /// </summary>
        public DllCorrompidaExcecao(string message, Exception exception) : base(message, exception)
        {

        }

        public DllCorrompidaExcecao(string message) : base(message)
        {

        }
    }
}
