/*
 * Holds one page of a sequence as a list, with the total item count, the page number and the page
 * count worked out from the page size.
 */
using System.Collections.Generic;
using System.Linq;

namespace Symelix.CCR.Utilitarios
{
    public class ListaPaginada<T> : List<T>
    {
        public int TotalRegistros { get; private set; }
        public int PaginaAtual { get; private set; }
        public int TotalPaginas { get; private set; }

        public ListaPaginada(IEnumerable<T> listaAPaginar, int? paginaAtual, int qtdRegistrosPorPagina) : base()
        {
            TotalRegistros = listaAPaginar.Count();
            PaginaAtual = paginaAtual ?? 1;

            // Rounds up: 25 items at 10 per page give 2 by integer division, and the remainder 5
            // adds a third page.
            TotalPaginas = TotalRegistros/qtdRegistrosPorPagina;

            if (TotalRegistros%qtdRegistrosPorPagina != 0)
                TotalPaginas = TotalPaginas + 1;

            IEnumerable<T> q = listaAPaginar
                .Skip((PaginaAtual - 1) * qtdRegistrosPorPagina)
                .Take(qtdRegistrosPorPagina);

            AddRange(q);
        }
    }
}
