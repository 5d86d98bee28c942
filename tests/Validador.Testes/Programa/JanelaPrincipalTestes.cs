/*
 * Validates a book and then opens FormSelecaoArquivos. It checks that the book appears in the
 * window's only list view, with columns filled from its header and status.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Validador.Core.Service;
using Validador.Core.TO;
using Xunit;

namespace Validador.Testes.Programa
{
    [Collection("Validador")]
    public class JanelaPrincipalTestes
    {
        readonly AmbienteValidador _ambiente;

        public JanelaPrincipalTestes(AmbienteValidador ambiente)
        {
            _ambiente = ambiente;
        }

        [Fact]
        public void ValidadoENaoEnviadoVoltaALista()
        {
            var arquivo = _ambiente.CriarLivro(AmbienteValidador.CabecalhoBom);
            ServiceValidacao.ValidarArquivos(new List<Arquivo> { arquivo }, _ambiente.Certificado);

            using (var janela = new FormSelecaoArquivos())
            {
                janela.Show();
                // The row is found by file name because the list may also show books left by other
                // tests sharing the fixture.
                var linha = janela.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Single(item => item.Text == arquivo.Nome);

                // The expected columns are file name, state registration, period as MM/YYYY,
                // company name and status.
                Assert.Equal(new[] { arquivo.Nome, "0734567800123", "06/2024", "EMPRESA TESTE LTDA", "Validado" }, linha.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            }
        }
    }
}
