using System;
using System.Net;
using System.Text;

namespace Symelix.CCR.Utilitarios
{
    public class Requisitor
    {
        /// <summary>
        /// Baixar uma página e retorna seu conteúdo, sem forçar o lançamento de erro.
        /// </summary>
        public static string Baixar(string Url)
        {
            return Baixar(Url, false);
        }

        /// <summary>
        /// Baixar uma página e retorna seu conteúdo.
        /// </summary>
        /// <param name="Url">Endereço da página a ser requisitada.</param>
        /// <param name="LancarErro">Se deve lançar o erro ou apenas retornar o conteúdo.</param>
        /// <returns></returns>
        public static string Baixar(string Url, bool LancarErro)
        {
            try
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                    return client.DownloadString(Url);
            }
            catch (Exception ex)
            {
                if (LancarErro)
                    throw ex;

                return null;
            }
        }
    }
}
