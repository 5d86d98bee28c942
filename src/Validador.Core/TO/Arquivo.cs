/*
 * Reads a book's identity from the first line of the file, its 0000 record, and keeps the header
 * fields, later flags and derived local paths together. The constructor throws when that line is
 * not a 0000 record. ValidarCampos checks the header fields it was given, and GerarHashDoArquivo
 * fills Hash from the file's content.
 */
using System.IO;
using System.Text;
using Symelix.CCR.Utilitarios;
using Validador.Core.Enums;
using Validador.Core.Util;

namespace Validador.Core.TO
{
    /// <summary>
    /// A book file, read from its 0000 header record:
    /// |0000|COD_VER|COD_FIN|DT_INI|DT_FIN|NOME|CNPJ|CPF|UF|IE|COD_MUN|IM|SUFRAMA|IND_PERFIL|IND_ATIV|
    /// </summary>
    public class Arquivo
    {
        public Arquivo(string caminhoENome)
        {
            CaminhoENome = caminhoENome;
            Nome = Path.GetFileName(caminhoENome);

            string cabecalho;
            // Only the first line is read, as ISO-8859-1; an empty file gives an empty header,
            // which fails the check below.
            using (var leitor = new StreamReader(caminhoENome, Encoding.GetEncoding("ISO-8859-1")))
            {
                cabecalho = leitor.ReadLine() ?? string.Empty;
            }

            // The leading '|' makes campos[0] empty, so the 0000 code is campos[1], DT_INI is
            // campos[4] and IND_ATIV is campos[15]; 16 parts are needed.
            var campos = cabecalho.Split('|');
            if (campos.Length < 16 || campos[1] != "0000")
            {
                throw new InvalidDataException("O arquivo " + Nome + " não começa com o registro 0000.");
            }

            TipoLivro = campos[3];
            // Month and year of DT_INI, or null unless it has 8 characters. Example: "01062024"
            // gives "06" + "/" + "2024" = "06/2024".
            PeriodoReferencia = campos[4].Length == 8 ? campos[4].Substring(2, 2) + "/" + campos[4].Substring(4) : null;
            NomeEmpresa = campos[6];
            CNPJ = campos[7];
            CPF = campos[8];
            // CFDF takes the IE field.
            CFDF = campos[10];
        }

        public string Nome { get; set; }
        public string CaminhoENome { get; set; }
        public string CFDF { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string NomeEmpresa { get; set; }
        public string PeriodoReferencia { get; set; }
        public string TipoLivro { get; set; }

        public bool SimplesNacional { get; set; }
        public bool ArquivoBaixado { get; set; }
        public bool ValidadoComSucesso { get; set; }
        public bool ProcuracaoDigital { get; set; }

        public string Hash { get; set; }
        public string NomeGeradoParaOArquivo { get; set; }
        public string DataHoraValidacao { get; set; }
        public SituacaoArquivo Situacao { get; set; }

        /// <summary>
        /// These paths come from Nome alone, so two books with the same file name in different
        /// folders share them.
        /// </summary>
        public string CaminhoENomeValidado => Path.Combine(HelperEstrutura.DirValidados, Nome + ".validado");
        public string CaminhoENomeLogValidacao => Path.Combine(HelperEstrutura.DirLog, Nome + ".log");
        public string CaminhoENomeResumoLivro => Path.Combine(HelperEstrutura.DirDadosEncrypt, Nome + ".cas");
        public string CaminhoENomeAssinatura => Path.Combine(HelperEstrutura.DirTemp, Nome + ".xml");
        public string CaminhoENomeCompressao => Path.Combine(HelperEstrutura.DirTemp, Nome + ".zip");

        /// <summary>
        /// Offline checks of the header fields of a Simples Nacional book; returns the errors found,
        /// one a line, or an empty text.
        /// </summary>
        public string ValidarCampos(Arquivo arquivo)
        {
            var erros = new StringBuilder();

            // The two sides are equal when both documents are filled or both are empty, and both
            // cases are errors. The else-if chain then validates whichever document is present.
            if (!string.IsNullOrEmpty(arquivo.CNPJ) == !string.IsNullOrEmpty(arquivo.CPF))
                erros.AppendLine("--@ ERRO. O registro 0000 deve informar o CNPJ ou o CPF do contribuinte, e apenas um deles.");
            else if (!string.IsNullOrEmpty(arquivo.CNPJ) && !arquivo.CNPJ.ValidarCNPJ())
                erros.AppendLine("--@ ERRO. O CNPJ informado no registro 0000 é inválido: " + arquivo.CNPJ);
            else if (!string.IsNullOrEmpty(arquivo.CPF) && !arquivo.CPF.ValidarCPF())
                erros.AppendLine("--@ ERRO. O CPF informado no registro 0000 é inválido: " + arquivo.CPF);

            // A null CFDF would throw here; one read by the constructor is never null.
            if (arquivo.CFDF.Length != 13 || !arquivo.CFDF.ValidarSomenteNumero())
                erros.AppendLine("--@ ERRO. A inscrição no CF/DF informada no registro 0000 deve ter 13 dígitos: " + arquivo.CFDF);

            // Null means DT_INI did not have 8 characters.
            if (arquivo.PeriodoReferencia == null)
                erros.AppendLine("--@ ERRO. A data inicial informada no registro 0000 é inválida.");

            if (string.IsNullOrWhiteSpace(arquivo.NomeEmpresa))
                erros.AppendLine("--@ ERRO. O nome empresarial não foi informado no registro 0000.");

            // An empty string means no errors were found.
            return erros.ToString();
        }

        public void GerarHashDoArquivo()
        {
            Hash = HelperCriptografia.GerarHashDeArquivo(CaminhoENome);
        }
    }
}
