using System;

namespace Symelix.CCR.Utilitarios
{
   
    public static class Calculador
    {
         /// <summary>
        /// Método que retorma a diferença de meses entre duas datas
        /// </summary>
        /// <param name="periodoInicial">Data Inicial</param>
        /// <param name="periodoFinal">Data Final</param>
        /// <returns>Retorna a diferença de meses</returns>
        public static int DiferencaDeMeses(DateTime periodoInicial, DateTime periodoFinal)
        {
            // Counts only month boundaries crossed and ignores days, so Jan 31 to Feb 1 gives 1.
            // The result is negative when the final date is before the initial one.
            return ((periodoFinal.Year - periodoInicial.Year) * 12) + periodoFinal.Month - periodoInicial.Month;
        }

        /// <summary>
        /// Método que retorna a nota do cadastro conforme os campos pendentes
        /// </summary>
        /// <param name="lCampos">Campos pendentes do cadastro</param>
        /// <returns>Retorna a nota do cadastro, de no máximo 10</returns>
        public static int NotaCadastro(this string[] lCampos)
        {
            int nota = 10;

            // A null array means no pending fields, so the score is the full 10.
            if (lCampos == null)
                return 10;

            foreach (string campo in lCampos)
            {
                // Matching is exact and case-sensitive, and other names cost nothing. A repeated
                // name is subtracted again, so the score can drop below zero.
                if (campo.Equals("Nome"))
                    nota--;

                if (campo.Equals("Nome da Mãe"))
                    nota -= 3;

                if (campo.Equals("Data de Nascimento"))
                    nota -= 2;

                if (campo.Equals("Título de Eleitor"))
                    nota -= 4;
            }

            return nota;
        }
    }
}
