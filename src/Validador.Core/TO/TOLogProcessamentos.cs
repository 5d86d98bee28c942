/*
 * One processing event for a book, with a description, an optional exception and the local time
 * the entry was created.
 */
using System;

namespace Validador.Core.TO
{
    public class TOLogProcessamentos
    {
        public TOLogProcessamentos(Arquivo arquivo, string descricao)
            : this(arquivo, descricao, null)
        { }

        public TOLogProcessamentos(Arquivo arquivo, string descricao, Exception excecao)
        {
            Arquivo = arquivo;
            Descricao = descricao;
            Excecao = excecao;
            // The time is taken when the entry is built, not when it is written out.
            DataHora = DateTime.Now;
        }

        public Arquivo Arquivo { get; private set; }
        public string Descricao { get; private set; }
        public Exception Excecao { get; private set; }
        public DateTime DataHora { get; private set; }
    }
}
