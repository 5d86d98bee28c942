/*
 * Reads the application's appSettings entries by key, with each property looking up one fixed key
 * through GetParametro, which throws when the key is absent. Text settings are returned as stored.
 * Flag settings are parsed with Convert.ToBoolean, which accepts "True" or "False" in any letter
 * case and throws FormatException for other text. Every property does a fresh lookup on each
 * access.
 */
using System;
using System.Configuration;

namespace Symelix.CCR.Utilitarios
{
    public static class Configuracao
    {

        public static string ServidorClassesCOM
        {
            get
            {
                string retorno = GetParametro("ServidorClassesCOM");

                // An entry that is present but empty is reported as null, so callers can treat a
                // blank value like no server; a missing entry still throws.
                if (retorno == String.Empty)
                    return null;

                return retorno;
            }
        }

        public static bool CriptografarURLs
        {
            get { return Convert.ToBoolean(GetParametro("CriptografarURLs")); }
        }


    

        public static bool UtilizarWCF
        {
            get { return Convert.ToBoolean(GetParametro("UtilizarWCF")); }
        }

        public static string neSIGEST8i_Indicacao_Guid
        {
            get { return GetParametro("neSIGEST8i_Indicacao_Guid"); }
        }

        public static string neCEN_Endereco_Guid
        {
            get { return GetParametro("neCEN_Endereco_Guid"); }
        }

        public static string NomeDLLneCCR
        {
            get { return GetParametro("NomeDLLneCCR"); }
        }

        public static string CaminhoLogErros
        {
            get { return GetParametro("CaminhoLogErros"); }
        }

        public static Boolean RedirecionarParaHttps
        {
            get { return Convert.ToBoolean(GetParametro("RedirecionarParaHttps")); }
        }

        public static bool GuardarLogAuditoria
        {
            get { return Convert.ToBoolean(GetParametro("GuardarLogAuditoria")); }
        }

        public static string LinkSiteDividaAviso
        {
            get { return GetParametro("LinkSiteDividaAviso"); }
        }

        public static string Ambiente
        {
            get { return GetParametro("Ambiente"); }
        }

        public static string GuidEntirex
        {
            get { return GetParametro("GuidEntirex"); }
        }

        public static string ServidorEntirex
        {
            get { return GetParametro("ServidorEntirex"); }
        }

        public static string LinkSiteCertidao
        {
            get { return GetParametro("LinkSiteCertidao"); }
        }

        /// <summary>
        /// Reads whatever key the caller names, under the same rule that a missing key throws.
        /// </summary>
        public static string LinkAcessoExterno(string Chave)
        {
            return GetParametro(Chave);
        }

        public static string GetParametro(string nomeParametro)
        {
            var retorno = ConfigurationManager.AppSettings[nomeParametro];

            // AppSettings gives null for a missing key. The message names that key so the absent
            // entry can be found in the configuration file.
            if (retorno == null)
                throw new Exception("Campo \"" + nomeParametro + "\" não encontrado no arquivo de configuração");

            return retorno;
        }
    }
}
