/*
 * The error for an update file that could not be downloaded or arrived with unexpected content,
 * with or without the underlying cause.
 */
using System;

namespace Validador
{
    public class AtualizacoesDownloadExcecao : ValidadorExcecao
    {
        public AtualizacoesDownloadExcecao(string message, Exception exception) : base(message, exception)
        {

        }

        public AtualizacoesDownloadExcecao(string message) : base(message)
        {

        }
    }
}
