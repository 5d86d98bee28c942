namespace Validador.Core.Modelo
{
    public class Configuracao
    {
        /// <summary>
        /// The most errors the validator reports for one book.
        /// </summary>
        public int QuantidadeErros { get; set; } = 100;
    }
}
