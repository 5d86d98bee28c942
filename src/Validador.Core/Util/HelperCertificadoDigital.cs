using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Validador.Core.Util
{
    public static class HelperCertificadoDigital
    {
        /// <summary>
        /// Writes an XML holding the file's content (Base64) in an element with the given Id, signed
        /// with an enveloped XML-DSig signature that references "#" + id and carries the certificate.
        /// An id must be an XML name ("LFE...06/2024" is written "LFE...06_x002F_2024").
        /// </summary>
        public static void AssinarArquivoComXml(X509Certificate2 certificado, string id, string caminhoArquivo, string caminhoAssinatura)
        {
            id = XmlConvert.EncodeLocalName(id);
            var documento = new XmlDocument { PreserveWhitespace = true };
            var raiz = documento.AppendChild(documento.CreateElement("LivroEletronico"));
            var conteudo = (XmlElement)raiz.AppendChild(documento.CreateElement("Conteudo"));
            conteudo.SetAttribute("Id", id);
            conteudo.InnerText = Convert.ToBase64String(File.ReadAllBytes(caminhoArquivo));

            var referencia = new Reference("#" + id);
            referencia.AddTransform(new XmlDsigEnvelopedSignatureTransform());

            var assinatura = new SignedXml(documento) { SigningKey = certificado.PrivateKey };
            assinatura.AddReference(referencia);
            assinatura.KeyInfo = new KeyInfo();
            assinatura.KeyInfo.AddClause(new KeyInfoX509Data(certificado));
            assinatura.ComputeSignature();

            raiz.AppendChild(documento.ImportNode(assinatura.GetXml(), true));
            documento.Save(caminhoAssinatura);
        }
    }
}
