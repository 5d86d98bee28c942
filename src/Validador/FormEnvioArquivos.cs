/*
 * Sends each selected book file through server checks, XML signing, zipping and upload, one file
 * at a time in list order, and records one result per file. IniciarProcessoProximoArquivo runs the
 * blocking checks on the UI thread and then starts the signature worker. Each worker's completion
 * handler either starts the next step (signature, then compression, then upload) or records a
 * failure and calls IniciarProcessoProximoArquivo again. The workers share the current file, the
 * registration code and one exception slot through fields, so only one file is in flight at a
 * time. When no file is left or the user cancels, ProcessarConclusaoDasOperacoes deletes temporary
 * files and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;
using Validador.Core.Service;
using Validador.Core.ServiceReferences;
using Validador.Core.SvcUploadLivro;
using Validador.Core.SvcValidarLivro;
using Validador.Core.TO;
using Validador.Core.Util;
using Validador.Properties;
using TOArquivo = Validador.Core.SvcValidarLivro.TOArquivo;
using TOUploadArquivo = Validador.Core.SvcUploadLivro.TOUploadArquivo;

namespace Validador
{
    public class FormEnvioArquivos : Form
    {
        /// <summary>
        /// Fixes the processing order. A file counts as done once it is in _arquivosProcessados,
        /// which is tested with Contains, so the same Arquivo instances must be used in both lists.
        /// </summary>
        readonly List<Arquivo> _arquivos;
        readonly TOCertificadoDigital _certificadoDigital;
        /// <summary>
        /// Set on the UI thread before a worker starts and read by all three DoWork handlers, so it
        /// must not change while a worker is busy.
        /// </summary>
        Arquivo _arquivoAtual;
        List<Arquivo> _arquivosProcessados;
        /// <summary>
        /// Written by the stream progress callbacks on the worker thread and read by the upload
        /// progress handler to compute the speed.
        /// </summary>
        long _bytesLidosProcessoAtual;
        bool _cancelou;
        /// <summary>
        /// Registration code returned by the server during the signature step; the upload step
        /// sends it back with the zip.
        /// </summary>
        int _codigoIdentificacaoArquivoAtual;
        /// <summary>
        /// One slot shared by the three workers: each DoWork clears it at the start and stores any
        /// caught exception, and the matching completion handler reads it. Sharing works only
        /// because the workers run one after another.
        /// </summary>
        Exception _excessaoAoIniciarBackgroundWorker;
        /// <summary>
        /// Kept in a field so CancelarProcessamento can stop a compression that is running.
        /// </summary>
        HelperCompressao _helperCompressao;
        /// <summary>
        /// Start of the current upload, used as the origin for the speed shown.
        /// </summary>
        DateTime _horaInicioProcessoAtual;

        IContainer components;
        Label lblQuantidade;
        ProgressBar progressBar;
        BackgroundWorker uploadBackgroundWorker;
        Button btnCancelar;
        TextBox txtSituacao;
        Label lblProgresso;
        Panel panel1;
        Button btnOK;
        Button btnLog;
        BackgroundWorker compressBackgroundWorker;
        BackgroundWorker assinaturaBackgroundWorker;

        public FormEnvioArquivos(List<Arquivo> arquivos, TOCertificadoDigital certificadoDigital)
        {
            InitializeComponent();
            _arquivos = arquivos;
            _certificadoDigital = certificadoDigital;
            // The results list exists from construction, so it can be read even if no file is
            // processed. Log stays null until the first entry is added.
            ResultadosProcessamento = new List<TOResultadoEnvio>();
        }

        public List<TOLogProcessamentos> Log { get; private set; }

        public List<TOResultadoEnvio> ResultadosProcessamento { get; }

        /// <summary>
        /// Depends on _arquivosProcessados already existing; PegarProximoArquivoNaoProcessado
        /// creates it on the first pass started from Load.
        /// </summary>
        IEnumerable<Arquivo> ArquivosNaoProcessados => _arquivos.FindAll(arq => !_arquivosProcessados.Contains(arq));

        void EnvioArquivosLoad(object sender, EventArgs e)
        {
            lblQuantidade.Text = string.Empty;
            lblProgresso.Text = string.Empty;
            AdicionarLog("Inicou Verificação dos arquivos");
            // Processing starts as soon as the form loads, with no user action.
            IniciarProcessoProximoArquivo();
        }

        /// <summary>
        /// Loops over the remaining files until one passes the power-of-attorney and memory checks,
        /// then starts the signature worker and returns. A file that fails a check is marked
        /// processed with an error result, and the loop moves on. The service calls block the UI
        /// thread while they run. Each completion handler calls this method again, so files are
        /// handled strictly one by one.
        /// </summary>
        void IniciarProcessoProximoArquivo()
        {
            for (;;)
            {
                _arquivoAtual = PegarProximoArquivoNaoProcessado();
                // Cancellation is checked before each file, so a cancel seen here ends the chain
                // and concludes.
                if (_cancelou || _arquivoAtual == null)
                {
                    ProcessarConclusaoDasOperacoes();
                    return;
                }

                using (var cliente = new ClienteValidacaoLVR(_certificadoDigital))
                {
                    var arquivo = new TOArquivo
                                  {
                                      Cfdf = _arquivoAtual.CFDF,
                                      PeriodoReferencia = _arquivoAtual.PeriodoReferencia,
                                      DocumentoIdentificacao = _arquivoAtual.CNPJ
                                  };

                    // Service calls run on a thread of their own: Mono's HTTP client may wait on the
                    // UI thread and hang, and a pool task would be run inline by the waiting UI thread.
                    _arquivoAtual.ProcuracaoDigital = Task.Factory.StartNew(() => cliente.ValidarProcuracaoDigital(arquivo, "05"), TaskCreationOptions.LongRunning).GetAwaiter().GetResult();
                }

                // Without a digital power of attorney, the certificate may not deliver this file.
                // The message names the certificate's CPF when it has one and its CNPJ otherwise.
                if (!_arquivoAtual.ProcuracaoDigital)
                {
                    var doc = "";

                    if (!string.IsNullOrEmpty(_certificadoDigital.CPF))
                    {
                        doc = _certificadoDigital.getCpf();
                    }
                    else
                    {
                        doc = _certificadoDigital.getCnpj();
                    }

                    // Marking the file processed before continue stops
                    // PegarProximoArquivoNaoProcessado from returning the same file again, which
                    // would repeat this branch endlessly.
                    _arquivosProcessados.Add(_arquivoAtual);
                    ResultadosProcessamento.Add(new TOResultadoEnvio(_arquivoAtual, new Exception("O certificado digital " + doc +
                                                                                                   " não possui poderes para a entrega do arquivo do contribuinte de CF/DF"
                                                                                                   + _arquivoAtual.CFDF)));
                    continue;
                }

                // When ValidarMemoriaRam returns false, the file skips signing and gets the
                // insufficient-memory message from the app settings.
                if (ServiceValidacao.ValidarMemoriaRam(_arquivoAtual))
                {
                    lblProgresso.Text = Resources.FormEnvioArquivos_IniciarProcessoProximoArquivo_Processo_de_assinatura_digital_em_andamento___;
                    progressBar.Value = 0;
                    // IndexOf is zero-based, hence the +1, so the first file shows as "Arquivo 1
                    // de N".
                    lblQuantidade.Text = string.Format("Arquivo {0} de {1}", _arquivos.IndexOf(_arquivoAtual) + 1, _arquivos.Count);
                    AlterarTextoSituacao("Assinando arquivo digitalmente", _arquivoAtual.Nome);

                    DateTime dataUTC;
                    var count = 0;

                    // The server time is fetched again while it comes back as DateTime.MinValue,
                    // seven times at most. If none of the replies is valid, the file is recorded
                    // as failed and the loop moves on.
                    do
                    {
                        using (var cliente = new ClienteValidacaoLVR(_certificadoDigital))
                        {
                            dataUTC = Task.Factory.StartNew(() => cliente.PegarHoraServidorSEF(), TaskCreationOptions.LongRunning).GetAwaiter().GetResult();
                        }

                        if (count++ > 5)
                            break;

                    }
                    while (dataUTC == DateTime.MinValue);

                    if (dataUTC == DateTime.MinValue)
                    {
                        _arquivosProcessados.Add(_arquivoAtual);
                        ResultadosProcessamento.Add(new TOResultadoEnvio(_arquivoAtual, new Exception("Não foi possível estabelecer uma conexão com o servidor.")));
                        continue;
                    }

                    // Replaces the last 18 characters of the generated name with the server time
                    // as yyyyMMddHHmmssffff. That format is exactly 18 characters (4+2+2+2+2+2+4),
                    // so the name keeps its length. For example, with a 56-character name, the
                    // first 38 characters are kept and the stamp fills positions 38 to 55. The
                    // name needs at least 18 characters.
                    _arquivoAtual.NomeGeradoParaOArquivo = _arquivoAtual.NomeGeradoParaOArquivo.Remove(_arquivoAtual.NomeGeradoParaOArquivo.Length - 18) + dataUTC.ToString("yyyyMMddHHmmssffff");

                    // The signature worker continues the chain. Returning here gives control back
                    // to the message loop until the worker completes.
                    assinaturaBackgroundWorker.RunWorkerAsync();
                    return;
                }
                _arquivosProcessados.Add(_arquivoAtual);
                ResultadosProcessamento.Add(new TOResultadoEnvio(_arquivoAtual, new Exception(ConfigurationManager.AppSettings["MsgMemoriaInsuficiente"])));
            }
        }

        /// <summary>
        /// Runs at the end or on cancel. On cancel, each file not yet processed gets a "Processo
        /// Cancelado" result, so every file has a result. The validated and validation-log files
        /// are deleted only for successful sends, so failed files keep theirs. The signature file
        /// is deleted for every result.
        /// </summary>
        void ProcessarConclusaoDasOperacoes()
        {
            if (_cancelou)
                foreach (var arquivo in ArquivosNaoProcessados)
                    ResultadosProcessamento.Add(new TOResultadoEnvio(arquivo, new Exception("Processo Cancelado")));

            foreach (var resultado in ResultadosProcessamento)
            {
                if (resultado.Sucesso)
                {
                    File.Delete(resultado.Arquivo.CaminhoENomeValidado);
                    File.Delete(resultado.Arquivo.CaminhoENomeLogValidacao);
                }
                File.Delete(resultado.Arquivo.CaminhoENomeAssinatura);
            }

            HelperEstrutura.TentarDeletarArquivosDoDiretorio(HelperEstrutura.DirTemp);
            Close();
        }

        /// <summary>
        /// Runs on a worker thread. It re-hashes the validated file and compares the hash with the
        /// stored one; on a mismatch it deletes the validated, summary and log files and fails the
        /// file. Otherwise it registers the file on the server to get a code and signs the
        /// validated file into the signature path. Exceptions are stored rather than rethrown, so
        /// the completion handler finds them in _excessaoAoIniciarBackgroundWorker.
        /// </summary>
        void AssinaturaBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            _excessaoAoIniciarBackgroundWorker = null;

            AdicionarLog("Iniciou assinatura digital do arquivo");

            try
            {
                if (_arquivoAtual.Hash != HelperCriptografia.GerarHashDeArquivo(_arquivoAtual.CaminhoENomeValidado))
                {
                    File.Delete(_arquivoAtual.CaminhoENomeValidado);
                    File.Delete(_arquivoAtual.CaminhoENomeResumoLivro);
                    File.Delete(_arquivoAtual.CaminhoENomeLogValidacao);
                    throw new CryptographicException("O conteúdo do arquivo foi alterado após a validação. Ele deverá ser validado novamente.");
                }

                using (var cliente = new ClienteValidacaoLVR(_certificadoDigital))
                {
                    // Registers under the generated name when there is one, else under the
                    // validated file's name without its extension. The extension is always zip,
                    // matching the file that is uploaded later.
                    _codigoIdentificacaoArquivoAtual = cliente.InserirRegistroArquivo(
                        new MensagemInsercaoRegistroArquivo
                        {
                            NomeArquivo = !string.IsNullOrEmpty(_arquivoAtual.NomeGeradoParaOArquivo)
                                            ? _arquivoAtual.NomeGeradoParaOArquivo
                                            : Path.GetFileNameWithoutExtension(_arquivoAtual.CaminhoENomeValidado),
                            Extensao = "zip"
                        });
                }

                // A code below 1 means the server did not register the file, so the file fails
                // before signing.
                if (_codigoIdentificacaoArquivoAtual < 1)
                {
                    throw new Exception("Não foi possível registrar o livro eletrônico no servidor.");
                }
                //FIM DA TENTATIVA DE REGISTRAR O LIVRO NO SERVIDOR

                try
                {
                    // The signature reference Id is "LFE" followed by the CF/DF and the period;
                    // for CFDF "A" and period "B" it is "LFEAB".
                    var id = string.Format("LFE{0}{1}", _arquivoAtual.CFDF, _arquivoAtual.PeriodoReferencia);

                    AdicionarLog("Gerou Id referencia da assinatura: " + id);

                    HelperCertificadoDigital.AssinarArquivoComXml(_certificadoDigital.X509, id, _arquivoAtual.CaminhoENomeValidado, _arquivoAtual.CaminhoENomeAssinatura);
                }
                catch (CryptographicException ex)
                {
                    // Rewraps a signing failure with a message about memory and keeps the original
                    // as the inner exception.
                    throw new CryptographicException("Não foi possível assinar o arquivo. Talvez ele seja muito grande, e este computador não tenha memória suficiente.", ex);
                }
            }
            catch (Exception ex)
            {
                _excessaoAoIniciarBackgroundWorker = ex;
            }
        }
        /// <summary>
        /// Runs on the UI thread. On cancel it only logs, because CancelarProcessamento has already
        /// concluded. On error the file is recorded as failed and the next file starts; on success,
        /// compression starts for the same file.
        /// </summary>
        void AssinaturaBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_cancelou)
            {
                AlterarTextoSituacao("Processo cancelado", _arquivoAtual.Nome);
                AdicionarLog("Processo cancelado.");
            }
            else if (_excessaoAoIniciarBackgroundWorker != null || e.Error != null)
            {
                // The exception stored by DoWork takes precedence over e.Error.
                var excessao = _excessaoAoIniciarBackgroundWorker ?? e.Error;
                AlterarTextoSituacao("Erro na assinatura", _arquivoAtual.Nome);
                AdicionarLog("Ocorreu um erro a assinar o arquivo", excessao);
                _arquivosProcessados.Add(_arquivoAtual);
                ResultadosProcessamento.Add(new TOResultadoEnvio(_arquivoAtual, excessao));
                IniciarProcessoProximoArquivo();
            }
            else
            {
                AdicionarLog("Assinatura realizada com sucesso.");
                AlterarTextoSituacao("Comprimindo arquivo", _arquivoAtual.Nome);
                compressBackgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Zips only the signature file into the compression path. The zip entry is the generated
        /// name plus the last four characters of the signature path; for a path ending in ".xml"
        /// and name N, the entry is "N.xml".
        /// </summary>
        void CompressBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            _excessaoAoIniciarBackgroundWorker = null;
            try
            {
                AdicionarLog("Iniciou Compressão");

                var caminhoAssinatura = _arquivoAtual.CaminhoENomeAssinatura;

                var nomeEntrada = _arquivoAtual.NomeGeradoParaOArquivo + caminhoAssinatura.Substring(caminhoAssinatura.Length - 4, 4);
                var arquivos = new Dictionary<string, string>
                               {
                                   {
                                       nomeEntrada, caminhoAssinatura
                                   }
                               };

                // A new helper is made for each file and kept so cancellation can stop it.
                // Progress comes back through CompressStreamWithProgressProgressChanged.
                _helperCompressao = new HelperCompressao();
                _helperCompressao.ZiparArquivos(_arquivoAtual.CaminhoENomeCompressao, arquivos, CompressStreamWithProgressProgressChanged);
            }
            catch (Exception ex)
            {
                _excessaoAoIniciarBackgroundWorker = ex;
            }
        }
        /// <summary>
        /// Raised on the UI thread by ReportProgress, so it may update the controls.
        /// </summary>
        void CompressBackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblProgresso.Text = string.Format("Processo de compressão: {0}%", e.ProgressPercentage);
            progressBar.Value = e.ProgressPercentage;
        }
        /// <summary>
        /// Same shape as the signature completion, except that a failure deletes the zip before the
        /// result is recorded.
        /// </summary>
        void CompressBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lblProgresso.Text = string.Empty;

            if (_cancelou)
            {
                AlterarTextoSituacao("Processo cancelado", _arquivoAtual.Nome);
                AdicionarLog("Processo cancelado.");
            }
            else if (_excessaoAoIniciarBackgroundWorker != null || e.Error != null)
            {
                var excessao = _excessaoAoIniciarBackgroundWorker ?? e.Error;

                AlterarTextoSituacao("Erro na compressão", _arquivoAtual.Nome);
                AdicionarLog("Ocorreu um erro ao comprimir o arquivo", _excessaoAoIniciarBackgroundWorker);
                File.Delete(_arquivoAtual.CaminhoENomeCompressao);
                ResultadosProcessamento.Add(new TOResultadoEnvio(_arquivoAtual, excessao));
                _arquivosProcessados.Add(_arquivoAtual);
                IniciarProcessoProximoArquivo();
            }
            else
            {
                AdicionarLog("Compressão realizada com sucesso.");
                AlterarTextoSituacao("Enviando", _arquivoAtual.Nome);
                uploadBackgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Streams the zip to the upload service, wrapped so that every read raises a progress
        /// event. The complementary data is one string of five fields joined by ';': hash, period,
        /// book type, CF/DF and generated name.
        /// </summary>
        void UploadBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            _excessaoAoIniciarBackgroundWorker = null;
            _horaInicioProcessoAtual = DateTime.Now;

            AdicionarLog("Iniciou Envio");
            try
            {
                using (var fileStream = new FileStream(_arquivoAtual.CaminhoENomeCompressao, FileMode.Open, FileAccess.Read))
                using (var fileStreamWithProgress = new StreamWithProgress(fileStream))
                {
                    fileStreamWithProgress.ProgressChanged += UploadStreamWithProgressProgressChanged;

                    using (var cliente = new ClienteUploadLVR(_certificadoDigital))
                    {
                        var dadosComplementares = _arquivoAtual.Hash + ";"
                                                    + _arquivoAtual.PeriodoReferencia + ";"
                                                    + _arquivoAtual.TipoLivro + ";"
                                                    + _arquivoAtual.CFDF + ";"
                                                    + _arquivoAtual.NomeGeradoParaOArquivo;

                        var arquivo = new TOUploadArquivo
                                      {
                                          CodigoRegistroArquivo = _codigoIdentificacaoArquivoAtual,
                                          DadosComplementares = dadosComplementares,
                                          Arquivo = fileStreamWithProgress,
                                          TamanhoEmBytes = fileStream.Length
                                      };

                        // Blocks this worker thread until the service finishes or throws.
                        cliente.Upload(arquivo.CodigoRegistroArquivo, arquivo.DadosComplementares, arquivo.TamanhoEmBytes, arquivo.Arquivo);
                    }
                }
            }

            catch (Exception ex)
            {
                // After a cancel, an exception here is dropped, and the completion handler only
                // logs the cancel.
                if (_cancelou)
                    return;

                _excessaoAoIniciarBackgroundWorker = ex;
            }
        }
        /// <summary>
        /// Shows megabytes sent, the zip's total size and the average speed since the upload
        /// started.
        /// </summary>
        void UploadBackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;

            var segundos = (DateTime.Now - _horaInicioProcessoAtual).TotalSeconds;
            // Divided by 1024 when shown. For example, 2,097,152 bytes in 4 s gives 524,288 B/s,
            // displayed as 512.
            var bytesPorSegundo = (int)(_bytesLidosProcessoAtual / segundos);

            lblProgresso.Text =
                string.Format("{0} MB de {1} MB - {2} KB/ps",
                    BytesToMegaBytesString(_bytesLidosProcessoAtual),
                    BytesToMegaBytesString(new FileInfo(_arquivoAtual.CaminhoENomeCompressao).Length),
                    bytesPorSegundo / 1024);
        }
        /// <summary>
        /// On success, records a result without error, updates the book summary XML with the send
        /// data and removes the validated file from the XML at the source path. An error from the
        /// worker and one from e.Error each become a failed result. In every case except cancel,
        /// the file is then marked processed and the next file starts.
        /// </summary>
        void UploadBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lblProgresso.Text = string.Empty;

            if (_cancelou)
            {
                AlterarTextoSituacao("Processo cancelado", _arquivoAtual.Nome);
                AdicionarLog("Processo cancelado.");
                // The cancellation has already concluded the operations.
                return;
            }
            else if (_excessaoAoIniciarBackgroundWorker != null)
            {
                AlterarTextoSituacao("Erro no envio", _arquivoAtual.Nome);
                AdicionarLog("Ocorreu um erro no envio do arquivo", _excessaoAoIniciarBackgroundWorker);
                ResultadosProcessamento.Add(new TOResultadoEnvio(_arquivoAtual, _excessaoAoIniciarBackgroundWorker));
            }
            else if (e.Error != null)
            {
                AlterarTextoSituacao("Erro no envio", _arquivoAtual.Nome);
                AdicionarLog("Ocorreu um erro no envio do arquivo", e.Error);
                ResultadosProcessamento.Add(new TOResultadoEnvio(_arquivoAtual, e.Error));
            }
            else
            {
                AlterarTextoSituacao("Enviado com sucesso", _arquivoAtual.Nome);
                AdicionarLog("Enviado com sucesso.");
                ResultadosProcessamento.Add(new TOResultadoEnvio(_arquivoAtual));

                DateTime dataHoraValidacao;
                // Reads 14 characters from index 38 of the generated name as yyyyMMddHHmmss. With
                // the 56-character layout above, these are the server stamp without its fractions.
                // If parsing fails, the local time is used. Substring needs the name to be at
                // least 52 characters long.
                if (!DateTime.TryParseExact(_arquivoAtual.NomeGeradoParaOArquivo.Substring(38, 14), "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out dataHoraValidacao))
                {
                    dataHoraValidacao = DateTime.Now;
                }

                // The certificate data is the cnpj field for an e-CNPJ certificate and the CPF
                // otherwise.
                HelperXml.AtualizarResumoLivroComEnvio(_arquivoAtual.CaminhoENomeResumoLivro
                                                     , new TODadosEnvio
                                                       {
                                                           NomeArquivo = _arquivoAtual.NomeGeradoParaOArquivo
                                                         , DtEmissaoRecibo = dataHoraValidacao.ToString("dd/MM/yyyy HH:mm:ss")
                                                         , DadosCertificado = (_certificadoDigital.isECnpj(_certificadoDigital.X509)) ? _certificadoDigital.cnpj : _certificadoDigital.CPF
                                                         , DataHoraValidacao = _arquivoAtual.DataHoraValidacao
                                                         , DiretorioLocal = _arquivoAtual.CaminhoENome
                                                       });

                HelperXml.RemoverArquivoValidadoDoXml(_arquivoAtual.CaminhoENome);
            }
            _arquivosProcessados.Add(_arquivoAtual);
            IniciarProcessoProximoArquivo();
        }

        /// <summary>
        /// Called on the compression thread. A zero length is skipped so the percentage never
        /// divides by zero.
        /// </summary>
        void CompressStreamWithProgressProgressChanged(object sender, StreamWithProgress.ProgressChangedEventArgs e)
        {
            _bytesLidosProcessoAtual = e.BytesRead;
            if (e.Length == 0)
                return;

            // Only the signature file is compressed, so its progress covers 0–100%. With Length
            // 200 and BytesRead 50, that gives 50*100/200 = 25.
            compressBackgroundWorker.ReportProgress((int)(e.BytesRead * 100 / e.Length));
        }
        /// <summary>
        /// Same arithmetic as compression: 1,000 bytes read of 4,000 reports 25%.
        /// </summary>
        void UploadStreamWithProgressProgressChanged(object sender, StreamWithProgress.ProgressChangedEventArgs e)
        {
            _bytesLidosProcessoAtual = e.BytesRead;
            if (e.Length == 0)
                return;

            uploadBackgroundWorker.ReportProgress((int)(e.BytesRead * 100 / e.Length));
        }

        /// <summary>
        /// Asks only while some worker is busy; between steps or after the end, the button does
        /// nothing.
        /// </summary>
        void BtnCancelarClick(object sender, EventArgs e)
        {
            if (uploadBackgroundWorker.IsBusy || compressBackgroundWorker.IsBusy || assinaturaBackgroundWorker.IsBusy)
            {
                if (DialogResult.OK == MessageBox.Show(Resources.FormEnvioArquivos_btnCancelar_Click_Deseja_realmente_cancelar_as_operações_, Resources.FormSelecaoArquivos_ImgAdicionarArquivosClick_Confirmação,
                    MessageBoxButtons.OKCancel))
                {
                    CancelarProcessamento();
                }
            }
        }

        /// <summary>
        /// The CancellationPending checks let the Close issued by CancelarProcessamento go through
        /// without asking again, because CancelAsync has already set that flag on busy workers.
        /// Declining the dialog keeps the form open.
        /// </summary>
        void EnvioArquivosFormClosing(object sender, FormClosingEventArgs e)
        {
            if ((uploadBackgroundWorker.IsBusy && !uploadBackgroundWorker.CancellationPending) || (compressBackgroundWorker.IsBusy && !compressBackgroundWorker.CancellationPending) || (assinaturaBackgroundWorker.IsBusy && !assinaturaBackgroundWorker.CancellationPending))
            {
                if (DialogResult.OK == MessageBox.Show(Resources.FormEnvioArquivos_EnvioArquivosFormClosing_Deseja_cancelar_as_operações_e_fechar_, 
                    Resources.FormSelecaoArquivos_ImgAdicionarArquivosClick_Confirmação,
                    MessageBoxButtons.OKCancel))
                {
                    CancelarProcessamento();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// None of the DoWork handlers reads CancellationPending, so CancelAsync only sets that
        /// flag. The compression helper is stopped directly, and _cancelou makes each completion
        /// handler end the chain. The form concludes and closes at once, even though a running
        /// worker may still be finishing.
        /// </summary>
        void CancelarProcessamento()
        {
            if (uploadBackgroundWorker.IsBusy)
            {
                uploadBackgroundWorker.CancelAsync();
            }
            if (compressBackgroundWorker.IsBusy)
            {
                compressBackgroundWorker.CancelAsync();
                _helperCompressao.ForcarParadaCompressao();
            }

            if (assinaturaBackgroundWorker.IsBusy)
            {
                assinaturaBackgroundWorker.CancelAsync();
            }

            _cancelou = true;

            ProcessarConclusaoDasOperacoes();
        }
        /// <summary>
        /// Produces "name  -  status", with two spaces on each side of the dash.
        /// </summary>
        void AlterarTextoSituacao(string situacao, string nomeArquivoAExibir)
        {
            txtSituacao.Text = string.Format("{0}  -  {1}", nomeArquivoAExibir, situacao);
        }
        /// <summary>
        /// Creates Log on first use. Each entry is tagged with the current file, which is null
        /// before the first file is picked.
        /// </summary>
        void AdicionarLog(string descricaoLog)
        {
            if (Log == null)
            {
                Log = new List<TOLogProcessamentos>();
            }
            Log.Add(new TOLogProcessamentos(_arquivoAtual, descricaoLog));
        }
        void AdicionarLog(string descricaoLog, Exception excecao)
        {
            if (Log == null)
            {
                Log = new List<TOLogProcessamentos>();
            }
            Log.Add(new TOLogProcessamentos(_arquivoAtual, descricaoLog, excecao));
        }
        /// <summary>
        /// Returns the first file in list order that is not yet processed, or null when all are
        /// done. Creates the processed list on the first call.
        /// </summary>
        Arquivo PegarProximoArquivoNaoProcessado()
        {
            if (_arquivosProcessados == null)
            {
                _arquivosProcessados = new List<Arquivo>();
            }
            return _arquivos.FirstOrDefault(arquivo => !_arquivosProcessados.Contains(arquivo));
        }

        void BtnOkClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Log is not null here, because Load adds the first entry.
        /// </summary>
        void BtnLogClick(object sender, EventArgs e)
        {
            using (var form = new FormLog(Log))
                form.ShowDialog();
        }

        /// <summary>
        /// Divides by 1,048,576 in decimal and keeps one decimal place, so 1,572,864 bytes gives
        /// 1.5. The comma is replaced with a dot so cultures with a decimal comma show the same
        /// text.
        /// </summary>
        static string BytesToMegaBytesString(long bytes)
        {
            return (bytes / 1024m / 1024).ToString("0.#").Replace(",", ".");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the worker events. The signature worker does not report
        /// progress, so the bar moves only during compression and upload; btnOK and btnLog start
        /// hidden.
        /// </summary>
        void InitializeComponent()
        {
            lblQuantidade = new Label();
            progressBar = new ProgressBar();
            uploadBackgroundWorker = new BackgroundWorker();
            btnCancelar = new Button();
            txtSituacao = new TextBox();
            lblProgresso = new Label();
            panel1 = new Panel();
            btnLog = new Button();
            btnOK = new Button();
            compressBackgroundWorker = new BackgroundWorker();
            assinaturaBackgroundWorker = new BackgroundWorker();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // lblQuantidade
            // 
            lblQuantidade.AutoSize = true;
            lblQuantidade.Location = new Point(12, 12);
            lblQuantidade.Name = "lblQuantidade";
            lblQuantidade.Size = new Size(76, 13);
            lblQuantidade.TabIndex = 1;
            lblQuantidade.Text = "Arquivo 1 de 1";
            // 
            // progressBar
            // 
            progressBar.Location = new Point(15, 85);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(486, 36);
            progressBar.TabIndex = 4;
            // 
            // uploadBackgroundWorker
            // 
            uploadBackgroundWorker.WorkerReportsProgress = true;
            uploadBackgroundWorker.WorkerSupportsCancellation = true;
            uploadBackgroundWorker.DoWork += UploadBackgroundWorkerDoWork;
            uploadBackgroundWorker.RunWorkerCompleted += UploadBackgroundWorkerRunWorkerCompleted;
            uploadBackgroundWorker.ProgressChanged += UploadBackgroundWorkerProgressChanged;
            // 
            // btnCancelar
            // 
            btnCancelar.Anchor = AnchorStyles.None;
            btnCancelar.Location = new Point(206, 3);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new Size(75, 23);
            btnCancelar.TabIndex = 6;
            btnCancelar.Text = "Cancelar";
            btnCancelar.UseVisualStyleBackColor = true;
            btnCancelar.Click += BtnCancelarClick;
            // 
            // txtSituacao
            // 
            txtSituacao.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            txtSituacao.Location = new Point(15, 35);
            txtSituacao.Name = "txtSituacao";
            txtSituacao.ReadOnly = true;
            txtSituacao.Size = new Size(486, 20);
            txtSituacao.TabIndex = 8;
            txtSituacao.Text = "Arquivo - Situação";
            // 
            // lblProgresso
            // 
            lblProgresso.AutoSize = true;
            lblProgresso.Location = new Point(12, 68);
            lblProgresso.Name = "lblProgresso";
            lblProgresso.Size = new Size(168, 13);
            lblProgresso.TabIndex = 9;
            lblProgresso.Text = "10.1 MB de 1024.3 MB - 40KB/ps";
            // 
            // panel1
            // 
            panel1.Controls.Add(btnCancelar);
            panel1.Controls.Add(btnLog);
            panel1.Controls.Add(btnOK);
            panel1.Location = new Point(15, 136);
            panel1.Name = "panel1";
            panel1.Size = new Size(486, 32);
            panel1.TabIndex = 10;
            // 
            // btnLog
            // 
            btnLog.Location = new Point(287, 3);
            btnLog.Name = "btnLog";
            btnLog.Size = new Size(75, 23);
            btnLog.TabIndex = 8;
            btnLog.Text = "Ver Log";
            btnLog.UseVisualStyleBackColor = true;
            btnLog.Visible = false;
            btnLog.Click += BtnLogClick;
            // 
            // btnOK
            // 
            btnOK.Location = new Point(125, 3);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 7;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Visible = false;
            btnOK.Click += BtnOkClick;
            // 
            // compressBackgroundWorker
            // 
            compressBackgroundWorker.WorkerReportsProgress = true;
            compressBackgroundWorker.WorkerSupportsCancellation = true;
            compressBackgroundWorker.DoWork += CompressBackgroundWorkerDoWork;
            compressBackgroundWorker.RunWorkerCompleted += CompressBackgroundWorkerRunWorkerCompleted;
            compressBackgroundWorker.ProgressChanged += CompressBackgroundWorkerProgressChanged;
            // 
            // assinaturaBackgroundWorker
            // 
            assinaturaBackgroundWorker.WorkerSupportsCancellation = true;
            assinaturaBackgroundWorker.DoWork += AssinaturaBackgroundWorkerDoWork;
            assinaturaBackgroundWorker.RunWorkerCompleted += AssinaturaBackgroundWorkerRunWorkerCompleted;
            // 
            // FormEnvioArquivos
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(515, 175);
            Controls.Add(panel1);
            Controls.Add(lblProgresso);
            Controls.Add(txtSituacao);
            Controls.Add(progressBar);
            Controls.Add(lblQuantidade);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormEnvioArquivos";
            Text = "Envio dos Arquivos";
            Load += EnvioArquivosLoad;
            FormClosing += EnvioArquivosFormClosing;
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
