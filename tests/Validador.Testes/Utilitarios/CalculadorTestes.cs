/*
 * Checks the month difference across a year boundary, and the registration score computed from a
 * list of pending field names.
 */
using System;
using Symelix.CCR.Utilitarios;
using Xunit;

namespace Validador.Testes.Utilitarios
{
    public class CalculadorTestes
    {
        [Fact]
        public void MesesEntreDatasDeAnosDiferentes()
        {
            // From 30 November 2023 to 1 February 2024 counts as 3 months, although fewer than two
            // full months pass between the days.
            Assert.Equal(3, Calculador.DiferencaDeMeses(new DateTime(2023, 11, 30), new DateTime(2024, 2, 1)));
        }

        [Fact]
        public void NotaCadastroDescontaCadaCampoPendente()
        {
            Assert.Equal(3, new[] { "Nome da Mãe", "Título de Eleitor", "Outro" }.NotaCadastro());
            Assert.Equal(7, new[] { "Nome", "Data de Nascimento" }.NotaCadastro());
            // A null list is treated as having no pending fields and scores 10.
            Assert.Equal(10, ((string[])null).NotaCadastro());
        }
    }
}
