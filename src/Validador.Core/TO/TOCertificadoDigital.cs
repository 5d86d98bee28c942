/*
 * Keeps a certificate and the document number taken from its subject name, sorting it into cnpj
 * when it has 14 characters and into CPF otherwise.
 */
using System.Security.Cryptography.X509Certificates;

namespace Validador.Core.TO
{
    /// <summary>
    /// A user's certificate. ICP-Brasil certificates carry the holder's CPF or CNPJ in the
    /// subject's CN, after a colon ("NOME:12345678000195").
    /// </summary>
    public class TOCertificadoDigital
    {
        public TOCertificadoDigital(X509Certificate2 x509)
        {
            X509 = x509;
            if (isECnpj(x509))
                cnpj = DocumentoDoTitular(x509);
            else
                CPF = DocumentoDoTitular(x509);
        }

        public X509Certificate2 X509 { get; private set; }
        public string CPF { get; private set; }
        public string cnpj { get; private set; }

        public string getCpf()
        {
            // "12345678901" gives "123.456.789-01"; ulong.Parse throws if the 11 characters are
            // not all digits.
            return CPF?.Length == 11 ? ulong.Parse(CPF).ToString(@"000\.000\.000\-00") : CPF;
        }

        public string getCnpj()
        {
            // "12345678000195" gives "12.345.678/0001-95".
            return cnpj?.Length == 14 ? ulong.Parse(cnpj).ToString(@"00\.000\.000\/0000\-00") : cnpj;
        }

        public bool isECnpj(X509Certificate2 x509)
        {
            return DocumentoDoTitular(x509).Length == 14;
        }

        static string DocumentoDoTitular(X509Certificate2 x509)
        {
            var nome = x509.GetNameInfo(X509NameType.SimpleName, false) ?? string.Empty;
            // With no colon, LastIndexOf returns -1 and the whole name is returned.
            return nome.Substring(nome.LastIndexOf(':') + 1).Trim();
        }
    }
}
