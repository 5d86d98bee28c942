/*
 * XML-serialized row of ICMS amounts for one CFOP code. Each amount keeps the raw string it was
 * given and returns it through FormatarValorDecimal on every read, so XmlSerializer output and all
 * callers see the formatted form.
 */
using System.Xml.Serialization;
using Validador.Core.Util;

namespace Validador.Core.TO
{
    public class TOICMSPorCSOP
    {
        /// <summary>
        /// CFOP is the only member returned exactly as set.
        /// </summary>
        [XmlElement(ElementName = "CFOP")]
        public string CFOP { get; set; }

        /// <summary>
        /// The backing fields hold the unformatted input, and the same pattern repeats for each VL_
        /// element below.
        /// </summary>
        private string _ValorContabil;
        /// <summary>
        /// Formatting happens at read time, so setting a value and reading it back may not return
        /// the same string.
        /// </summary>
        [XmlElement(ElementName = "VL_CONT")]
        public string ValorContabil { get { return _ValorContabil.FormatarValorDecimal(); } set { _ValorContabil = value; } }

        private string _ValorBaseCalculo;
        [XmlElement(ElementName = "VL_BC_ICMS")]
        public string ValorBaseCalculo { get { return _ValorBaseCalculo.FormatarValorDecimal(); } set { _ValorBaseCalculo = value; } }

        private string _ValorICMS;
        [XmlElement(ElementName = "VL_ICMS")]
        public string ValorICMS { get { return _ValorICMS.FormatarValorDecimal(); } set { _ValorICMS = value; } }

        private string _ValorSubstituicao;
        [XmlElement(ElementName = "VL_ST")]
        public string ValorSubstituicao { get { return _ValorSubstituicao.FormatarValorDecimal(); } set { _ValorSubstituicao = value; } }

        private string _ValorComplementarCreditado;
        [XmlElement(ElementName = "VL_COMPL")]
        public string ValorComplementarCreditado { get { return _ValorComplementarCreditado.FormatarValorDecimal(); } set { _ValorComplementarCreditado = value; } }

        private string _ValorOperacoesIsentas;
        [XmlElement(ElementName = "VL_ISNT_ICMS")]
        public string ValorOperacoesIsentas { get { return _ValorOperacoesIsentas.FormatarValorDecimal(); } set { _ValorOperacoesIsentas = value; } }

        private string _ValorOutrasOperacoes;
        [XmlElement(ElementName = "VL_OUT_ICMS")]
        public string ValorOutrasOperacoes { get { return _ValorOutrasOperacoes.FormatarValorDecimal(); } set { _ValorOutrasOperacoes = value; } }
    }
}
