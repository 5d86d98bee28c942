/*
 * Sending data that AtualizarResumoLivroComEnvio writes into the book's summary as one element per
 * property, named after it.
 */
namespace Validador.Core.TO
{
    public class TODadosEnvio
    {
        public string NomeArquivo { get; set; }
        public string DtEmissaoRecibo { get; set; }
        public string DadosCertificado { get; set; }
        public string DataHoraValidacao { get; set; }
        public string DiretorioLocal { get; set; }
    }
}
