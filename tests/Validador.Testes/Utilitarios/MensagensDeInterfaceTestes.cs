/*
 * Checks that interface messages are read from resources and that every public static string
 * property of MensagensDeInterface returns non-empty text.
 */
using System.Linq;
using System.Reflection;
using Symelix.CCR.Utilitarios;
using Xunit;

namespace Validador.Testes.Utilitarios
{
    public class MensagensDeInterfaceTestes
    {
        [Fact]
        public void MensagemLidaDoRecurso()
        {
            Assert.Equal("O mês selecionado é posterior ao mês atual.", MensagensDeInterface.E4_MesPosteriorAoAtual);
        }

        [Fact]
        public void TodaMensagemTemTexto()
        {
            // Reflection reads every public static string property, so a message with no resource
            // text makes this test fail and names that property.
            var vazias = typeof(MensagensDeInterface).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.PropertyType == typeof(string) && string.IsNullOrEmpty((string)p.GetValue(null)))
                .Select(p => p.Name);
            Assert.Empty(vazias);
        }
    }
}
