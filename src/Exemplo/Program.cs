/*
 * Runs one library utility picked by the first command-line argument, hands it the remaining
 * arguments and prints its result. An absent or unknown word prints usage and returns exit code 1,
 * while each handled case returns 0. Each case reads args[1] or args[2] without a length check, so
 * those arguments must be supplied.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Symelix.CCR.Utilitarios;
using Symelix.CCR.Utilitarios.CodigoBarras;

namespace Exemplo
{
    /// <summary>
    /// Chama cada utilitario da biblioteca com os argumentos da linha de comando.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // An empty argument list becomes the empty string, which matches no case and falls
            // through to the usage message.
            switch (args.Length > 0 ? args[0] : "")
            {
                case "cpf":
                    Console.WriteLine("CPF: {0}, CNPJ: {1}, somente números: {2}, e-mail: {3}", args[1].ValidarCPF(), args[1].ValidarCNPJ(), args[1].ValidarSomenteNumero(), args[1].ValidarEmail());
                    break;
                case "meses":
                    // Both dates must be day/month/four-digit-year text, and ParseExact throws on
                    // any other form.
                    Console.WriteLine(Calculador.DiferencaDeMeses(DateTime.ParseExact(args[1], "dd/MM/yyyy", null), DateTime.ParseExact(args[2], "dd/MM/yyyy", null)));
                    break;
                case "cripto":
                    string cifrado = args[1].Criptografar();
                    // Prints the ciphertext and then its decryption, so the round trip can be
                    // compared by eye.
                    Console.WriteLine(cifrado + Environment.NewLine + cifrado.Descriptografar());
                    break;
                case "json":
                    var itens = args[1].DeserializeJsonString();
                    // A null parse result prints a fixed message; otherwise each item becomes one
                    // line of key=value pairs joined by commas.
                    Console.WriteLine(itens == null ? "(JSON não reconhecido)" : string.Join(Environment.NewLine, itens.Select(i => string.Join(", ", i.Select(p => p.Key + "=" + p.Value)))));
                    break;
                case "pagina":
                    // Pages the numbers 1 to 25, ten per page, at the page given in args[1].
                    var pagina = new ListaPaginada<int>(Enumerable.Range(1, 25), int.Parse(args[1]), 10);
                    Console.WriteLine("página {0} de {1}: {2}", pagina.PaginaAtual, pagina.TotalPaginas, string.Join(" ", pagina));
                    break;
                case "barras":
                    byte[] gif = GeradorCodigoBarras.Gerar(args[1]);
                    // File.WriteAllBytes replaces any existing file at args[2].
                    File.WriteAllBytes(args[2], gif);
                    Console.WriteLine("{0} bytes em {1}", gif.Length, args[2]);
                    break;
                case "mensagem":
                    Console.WriteLine(MensagensDeInterface.ResourceManager.GetString(args[1]));
                    break;
                case "baixar":
                    Console.WriteLine(Requisitor.Baixar(args[1]) ?? "(falha ao baixar)");
                    break;
                case "log":
                    WriteToAnEventLog.gravar(args[1]);
                    // Reads the Application log's last entry after writing; LastOrDefault yields
                    // null when the log is empty.
                    EventLogEntry entrada = new EventLog("Application").Entries.Cast<EventLogEntry>().LastOrDefault();
                    Console.WriteLine(entrada == null ? "(registro de eventos vazio; sob Mono use MONO_EVENTLOG_TYPE=local:PASTA)" : string.Format("{0} {1} {2}: {3}", entrada.EntryType, entrada.Source, entrada.InstanceId, entrada.Message));
                    break;
                default:
                    Console.WriteLine("uso: Exemplo cpf|meses|cripto|json|pagina|barras|mensagem|baixar|log ARGUMENTOS");
                    return 1;
            }
            return 0;
        }
    }
}
