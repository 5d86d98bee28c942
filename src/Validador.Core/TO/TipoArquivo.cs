/*
 * Two file kinds, where XML is 0 and so the default value.
 */
namespace Validador.Core.TO
{
    public enum TipoArquivo
    {
        XML = 0,
        DLL = 1
    }
}
