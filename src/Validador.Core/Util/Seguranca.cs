namespace Validador.Core.Util
{
    public static class Seguranca
    {
        /// <summary>
        /// A const is copied into calling assemblies, so changing it requires rebuilding them.
        /// </summary>
        public const string SenhaCompressao = "COMPRESSION_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Key of the encrypted local data (book summaries, PNL data).
        /// </summary>
        public const string SenhaCriptografia = "ENCRYPTION_KEY_PLACEHOLDER";
    }
}
