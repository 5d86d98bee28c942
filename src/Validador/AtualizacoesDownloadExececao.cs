using System;

namespace Validador
{
    /// <summary>
    /// Failed update download; handlers catching ValidadorExcecao also receive this.
    /// </summary>
    public class AtualizacoesDownloadExececao : ValidadorExcecao
    {
        public AtualizacoesDownloadExececao(string message, Exception exception) : base(message, exception)
        {

        }

        public AtualizacoesDownloadExececao(string message) : base(message)
        {

        }
    }
}
