/*
 * Outcome of sending one book. Sucesso holds exactly when no exception was given, so the
 * one-argument constructor means success.
 */
using System;

namespace Validador.Core.TO
{
    public class TOResultadoEnvio
    {
        public TOResultadoEnvio(Arquivo arquivo)
        {
            Arquivo = arquivo;
        }

        public TOResultadoEnvio(Arquivo arquivo, Exception excecao)
        {
            Arquivo = arquivo;
            Excecao = excecao;
        }

        public Arquivo Arquivo { get; private set; }
        public Exception Excecao { get; private set; }
        public bool Sucesso => Excecao == null;
    }
}
