/*
 * Validation client set up the same way as the upload client: it changes the process-wide
 * 100-Continue and server-certificate settings, attaches the optional certificate, and requires
 * the service certificate to chain to a trusted root.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Security;
using Validador.Core.SvcValidarLivro;
using Validador.Core.TO;

namespace Validador.Core.ServiceReferences
{
    public class ClienteValidacaoLVR : ValidarLivroClient
    {
        public ClienteValidacaoLVR(TOCertificadoDigital certificado)
        {
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.ServerCertificateValidationCallback += (
                sender,
                certificate,
                chain,
                policyErrors
            ) =>
            {
                return policyErrors == SslPolicyErrors.None;
            };

            // Every following step writes through ClientCredentials, so a null here ends
            // construction with a plain Exception.
            if (ClientCredentials == null)
            {
                throw new Exception("Erro instanciando o serviço de validação (ClientCredentials == null)");
            }

            if (certificado != null)
            {
                ClientCredentials.ClientCertificate.Certificate = certificado.X509;
            }

            // With ChainTrust, the service's X.509 certificate is accepted only when it chains to
            // a trusted root authority.
            ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
        }
    }
}
