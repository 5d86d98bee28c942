/*
 * File states, where NaoValidado is 0 and so the default value.
 */
namespace Validador.Core.Enums
{
    public enum SituacaoArquivo
    {
        NaoValidado = 0,
        Validado = 1,
        ErroValidacao = 2,
        EnviadoComSucesso = 3
    }
}
