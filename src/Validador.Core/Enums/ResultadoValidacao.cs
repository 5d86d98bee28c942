/*
 * Three outcomes, numbered from 1, so a default value of 0 matches none of them.
 */
namespace Validador.Core.Enums
{
    public enum ResultadoValidacao
    {
        Sucesso = 1,
        Erros = 2,
        ProcessoCancelado = 3
    }
}
