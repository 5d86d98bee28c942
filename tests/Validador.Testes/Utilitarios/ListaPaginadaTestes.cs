/*
 * Checks page slicing: page numbers start at 1, the last page may be short, and a null page number
 * means the first page.
 */
using System.Linq;
using Symelix.CCR.Utilitarios;
using Xunit;

namespace Validador.Testes.Utilitarios
{
    public class ListaPaginadaTestes
    {
        [Fact]
        public void UltimaPaginaIncompleta()
        {
            // Page 3 with 10 items per page over 25 items skips 20 and keeps 21 to 25. The 25
            // items need 3 pages.
            var pagina = new ListaPaginada<int>(Enumerable.Range(1, 25), 3, 10);
            Assert.Equal(new[] { 21, 22, 23, 24, 25 }, pagina);
            Assert.Equal(3, pagina.TotalPaginas);
            Assert.Equal(25, pagina.TotalRegistros);
        }

        [Fact]
        public void SemPaginaInformadaEComTotalExato()
        {
            // Twenty items in pages of 10 make exactly 2 pages, with no partial page.
            var pagina = new ListaPaginadaFiltro<int>(Enumerable.Range(1, 20), null, 10, new[] { "ativo" });
            Assert.Equal(Enumerable.Range(1, 10), pagina);
            Assert.Equal(1, pagina.PaginaAtual);
            Assert.Equal(2, pagina.TotalPaginas);
        }
    }
}
