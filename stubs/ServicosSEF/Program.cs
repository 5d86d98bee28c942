// Stand-in for the tax office's SOAP services and update server, as a console program: reads its settings
// (Porta, PortaAtualizacao, PastaDados, PastaAtualizacoes), starts ServidorSEF and runs until Enter or until killed.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace ServicosSEF
{
    static class Program
    {
        static void Main()
        {
            int porta = int.Parse(Configuracao("Porta", "8731"));
            int portaAtualizacao = int.Parse(Configuracao("PortaAtualizacao", "8732"));
            string pastaDados = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Configuracao("PastaDados", "dados"));
            string pastaAtualizacoes = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Configuracao("PastaAtualizacoes", "atualizacoes"));

            using (ServidorSEF.Iniciar(porta, portaAtualizacao, pastaDados, pastaAtualizacoes))
            {
                Console.WriteLine("ValidarLivro: " + ServidorSEF.EnderecoValidarLivro(porta));
                Console.WriteLine("UploadLivro:  " + ServidorSEF.EnderecoUploadLivro(porta));
                Console.WriteLine("Atualizações: " + ServidorSEF.EnderecoAtualizacoes(portaAtualizacao) + "manifesto.xml (pasta " + pastaAtualizacoes + ")");
                Console.WriteLine("Dados: " + pastaDados);
                Console.WriteLine("Enter encerra.");

                // Without a console (stdin at end of file) the program keeps serving until it is killed.
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
        }

        static string Configuracao(string chave, string padrao)
        {
            string valor = ConfigurationManager.AppSettings[chave];
            return string.IsNullOrEmpty(valor) ? padrao : valor;
        }
    }
}
