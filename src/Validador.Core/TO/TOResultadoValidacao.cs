/*
 * Result of validating one book: the validator's status, its log, the summary XML, and the
 * generated name, time and folder.
 */
using Validador.Core.Enums;

namespace Validador.Core.TO
{
    public class TOResultadoValidacao
    {
        public Arquivo Arquivo { get; set; }
        public ResultadoValidacao Resultado { get; set; }
        public string LogValidacao { get; set; }
        public string XmlResumoLivro { get; set; }
        public string NomeGeradoParaOArquivo { get; set; }
        public string DataHoraValidacao { get; set; }
        public string DiretorioLocal { get; set; }
    }
}
