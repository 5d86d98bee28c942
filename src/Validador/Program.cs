/*
 * Starts the Windows Forms application. It installs handlers that show unhandled exceptions in an
 * error form, sets the pt-BR culture, creates local folders when missing, runs the updater, loads
 * the validator library and opens the file selection form. A failed update shows an error and ends
 * startup before the later steps run.
 */
using System;
using System.Threading;
using System.Globalization;
using Validador.Core.Util;
using Validador.Core.Modelo;
using System.Windows.Forms;

namespace Validador
{
    static class Program
    {
        /// <summary>
        /// Ponto de entrada principal do aplicativo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Exceptions raised on the UI thread arrive here, and the application exits once the
            // dialog is closed.
            Application.ThreadException += new ThreadExceptionEventHandler((tSender, tArgs) =>
            {
                new FormErro(tArgs.Exception).ShowDialog();
                Application.Exit();
            });

            // The empty catch stops a failure while showing the error form from being raised again
            // inside this handler.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler((uSender, uArgs) =>
            {
                try
                {
                    new FormErro((Exception)uArgs.ExceptionObject).ShowDialog();
                    Application.Exit();
                }
                catch
                {
                    
                }
            });

            try
            {
                // Set first, so that later formatting on this thread follows pt-BR.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");

                if (!HelperEstrutura.VerificarEstruturaPastasLocais())
                {
                    HelperEstrutura.CriarEstruturaPastasLocais();
                }

                try
                {
                    var atualizador = new Atualizador();
                    atualizador.ExecutarAtualizacao();
                }
                catch (Exception erro)
                {
                    new FormErro("Ocorreu um erro de comunicação com o servidor da WELRARO", erro).ShowDialog();

                    Application.Exit();
                    return;
                }

                // Runs only after the update step has finished without error.
                HelperDLLNaoGerenciada.CarregarDLLValidador();
                                
                Application.Run(new FormSelecaoArquivos());
            }
            catch (Exception e)
            {
                new FormErro(e).ShowDialog();
                return;
            }
        }        
    }
}
