/*
 * Appends an error text to a log file whose name includes the current day, writing a header line
 * first when that day's file does not exist yet.
 */
using System;
using System.IO;


namespace Validador
{
    public class GravarLog
    {
        public static void gravar(string ex)
        {
            string local = "D:\\temp\\Validador\\" + "Log_Validador" + String.Format("{0:dd-MM-yyyy}", DateTime.Now) + ".txt";
            // Each call reopens the file, so entries from separate calls build up in call order.
            if (!File.Exists(local))
            {
                using (StreamWriter sw = File.CreateText(local))
                {
                    sw.WriteLine("Log de erros EvvaTec Novo Validador do dia: " + String.Format("{0:dd/MM/yyyy}", DateTime.Now));
                    sw.WriteLine(Environment.NewLine + "Erro: " + ex);
                }
            }
            else
            {
                using (StreamWriter sw = File.AppendText(local))
                {
                    sw.WriteLine(Environment.NewLine + "Erro: " + ex);
                }
            }
        }
    }
}
