/*
 * Main window that keeps a list of book files and drives their validation, sending and summary
 * export. _arquivos and the list view hold the same Arquivo objects, each item carrying its
 * Arquivo in Tag. Changes to checks, membership or status end in AtualizarBotoes, which enables
 * the action buttons from the checked files' Situacao. Validation and update run on a dedicated
 * thread while the UI thread waits for them; sending is delegated to FormEnvioArquivos, whose
 * results set each file's new status. Image buttons swap between the normal, hover and disabled
 * images kept in _imagensBotoes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Validador.Core.Enums;
using Validador.Core.Service;
using Validador.Core.TO;
using Validador.Core.Util;
using Validador.Properties;

namespace Validador
{
    public class FormSelecaoArquivos : Form
    {
        /// <summary>
        /// Only the add path checks this limit; files restored on load are added without the check.
        /// </summary>
        const int TotalMaximoArquivos = 50;

        /// <summary>
        /// Holds the same Arquivo objects the list view items carry in Tag; adding and removing
        /// keep both collections in step.
        /// </summary>
        readonly List<Arquivo> _arquivos = new List<Arquivo>();

        /// <summary>
        /// Normal, hover and disabled images of each image button.
        /// </summary>
        readonly Dictionary<PictureBox, Image[]> _imagensBotoes;

        IContainer components;
        PictureBox imgAdicionarArquivos;
        PictureBox imgExcluirArquivos;
        PictureBox imgMarcarTodos;
        PictureBox imgDesmarcarTodos;
        PictureBox imgValidar;
        PictureBox imgEnviar;
        PictureBox imgConfiguracoes;
        PictureBox imgAtualizar;
        ListView lvArquivos;
        ColumnHeader colArquivo;
        ColumnHeader colCfdf;
        ColumnHeader colPeriodo;
        ColumnHeader colEmpresa;
        ColumnHeader colSituacao;
        Button btnResumoLivro;
        Label lblVersao;

        public FormSelecaoArquivos()
        {
            InitializeComponent();

            // Index 0 is the normal image, 1 the hover image and 2 the disabled one. A PictureBox
            // missing from this map would throw KeyNotFoundException in the hover and enable
            // handlers.
            _imagensBotoes = new Dictionary<PictureBox, Image[]>
                             {
                                 { imgAdicionarArquivos, new Image[] { Resources.bt_inserirarquivos, Resources.bt_inserirarquivos_hover, Resources.bt_inserir_des } },
                                 { imgExcluirArquivos, new Image[] { Resources.bt_excluirarquivos, Resources.bt_excluirarquivos_hover, Resources.bt_excluir_des } },
                                 { imgMarcarTodos, new Image[] { Resources.bt_marcartodos, Resources.bt_marcartodos_hover, Resources.bt_marcar_des } },
                                 { imgDesmarcarTodos, new Image[] { Resources.bt_dermarcartodos, Resources.bt_desmarcartodos_hover, Resources.bt_desmarcar_des } },
                                 { imgValidar, new Image[] { Resources.bt_validar, Resources.bt_validar_hover, Resources.bt_validar_des } },
                                 { imgEnviar, new Image[] { Resources.bt_enviar, Resources.bt_enviar_hover, Resources.bt_enviar_des } },
                                 { imgConfiguracoes, new Image[] { Resources.bt_configuracoes, Resources.bt_configuracoes_hover, Resources.bt_configuracoes } },
                                 { imgAtualizar, new Image[] { Resources.bt_atualizar, Resources.bt_atualizar, Resources.bt_atualizar } }
                             };
            // Buttons start with their normal images; on Load, AtualizarBotoes replaces them with
            // the enabled or disabled images for the action buttons.
            foreach (var botao in _imagensBotoes)
            {
                botao.Key.Image = botao.Value[0];
            }

            BackgroundImage = Resources.bg_validador_novo;
            // Replaces the designer's placeholder text with the running assembly's version.
            lblVersao.Text = Resources.FormSelecaoArquivos_FormSelecaoArquivos_Versão__ + Assembly.GetExecutingAssembly().GetName().Version;
        }

        List<Arquivo> ArquivosMarcados
        {
            // Built fresh on each read from the checked items' Tag values, in list view order.
            get { return lvArquivos.CheckedItems.Cast<ListViewItem>().Select(item => (Arquivo)item.Tag).ToList(); }
        }

        void FormSelecaoArquivosLoad(object sender, EventArgs e)
        {
            // Restores files already recorded as validated by HelperXml; the 50-file limit is not
            // checked here.
            foreach (var arquivo in HelperXml.ListarArquivosValidados())
            {
                AdicionarArquivoNaLista(arquivo);
            }
            AtualizarBotoes();
        }

        void ImgAdicionarArquivosClick(object sender, EventArgs e)
        {
            // Checked once before the dialog opens, and again for each file below, because a
            // multi-selection can cross the limit partway. With 48 files listed and 5 chosen, 2
            // are added, and the third shows the warning and stops the loop.
            if (!ValidarTotalArquivos())
                return;

            using (var dialogo = new OpenFileDialog())
            {
                dialogo.Multiselect = true;
                dialogo.Filter = "Arquivos texto (*.txt)|*.txt|Todos os arquivos (*.*)|*.*";

                if (dialogo.ShowDialog() != DialogResult.OK)
                    return;

                foreach (var caminho in dialogo.FileNames)
                {
                    if (!ValidarTotalArquivos())
                        break;

                    // Paths are compared ignoring case, so a file already in the list, even in
                    // different casing, is skipped silently.
                    if (_arquivos.Exists(a => string.Equals(a.CaminhoENome, caminho, StringComparison.OrdinalIgnoreCase)))
                        continue;

                    Arquivo arquivo;
                    try
                    {
                        // A file the Arquivo constructor rejects is reported with its exception
                        // message and skipped; the rest of the selection goes on.
                        arquivo = new Arquivo(caminho);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, Path.GetFileName(caminho), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }

                    // A validated copy that was not sent yet is discarded only with the user's consent.
                    if (File.Exists(arquivo.CaminhoENomeValidado))
                    {
                        if (MessageBox.Show(string.Format("O arquivo {0} já foi validado e ainda não foi enviado. Deseja descartar a validação anterior e adicioná-lo novamente?", arquivo.Nome),
                                            Resources.FormSelecaoArquivos_ImgAdicionarArquivosClick_Confirmação,
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                            continue;

                        try
                        {
                            // The validated copy is deleted before its HelperXml record is
                            // removed. An IOException from either step skips the file; other
                            // exception types propagate out of the handler.
                            File.Delete(arquivo.CaminhoENomeValidado);
                            HelperXml.RemoverArquivoValidadoDoXml(arquivo.CaminhoENome);
                        }
                        catch (IOException)
                        {
                            MessageBox.Show(Resources.FormSelecaoArquivos_ImgAdicionarArquivosClick_Não_foi_possível_remover_o_arquivo__Ele_pode_estar_sendo_utilizado_por_outro_programa__Tente_novamente_,
                                            arquivo.Nome, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }
                    }

                    AdicionarArquivoNaLista(arquivo);
                }
            }
            // Runs after the loop, including when the loop broke on the limit, so the button
            // states match the new count.
            AtualizarBotoes();
        }

        bool ValidarTotalArquivos()
        {
            // Returns true while the list is below the limit; at 50 or more it warns and returns
            // false.
            if (_arquivos.Count < TotalMaximoArquivos)
                return true;

            MessageBox.Show(Resources.FormSelecaoArquivos_ValidarTotalArquivos_O_máximo_de_arquivos_permitido_é_50__Para_adicionar_mais_arquivos__por_favor__envie_os_pendentes_,
                            Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        void ImgExcluirArquivosClick(object sender, EventArgs e)
        {
            // The checked items are copied to a list first, because removing items from the list
            // view changes CheckedItems while it is being enumerated.
            foreach (var item in lvArquivos.CheckedItems.Cast<ListViewItem>().ToList())
            {
                // Both collections must drop the same object; removing it only from the view would
                // leave it counting toward the limit.
                _arquivos.Remove((Arquivo)item.Tag);
                lvArquivos.Items.Remove(item);
            }
            AtualizarBotoes();
        }

        void ImgMarcarTodosClick(object sender, EventArgs e)
        {
            MarcarTodos(true);
        }

        void ImgDesmarcarTodosClick(object sender, EventArgs e)
        {
            MarcarTodos(false);
        }

        void MarcarTodos(bool marcar)
        {
            // Each change of Checked raises ItemChecked, and so runs AtualizarBotoes once per
            // item; the call after the loop also covers an empty list.
            foreach (ListViewItem item in lvArquivos.Items)
            {
                item.Checked = marcar;
            }
            AtualizarBotoes();
        }

        void ImgValidarClick(object sender, EventArgs e)
        {
            // Every checked file not in Validado is validated, including files in ErroValidacao or
            // EnviadoComSucesso.
            var arquivos = ArquivosMarcados.FindAll(a => a.Situacao != SituacaoArquivo.Validado);
            if (arquivos.Count == 0)
                return;

            var certificado = SelecionarCertificado();
            if (certificado == null)
                return;

            List<TOResultadoValidacao> resultados;
            // The wait cursor stays while the UI thread blocks on the result below; the catch
            // resets it before the error window opens.
            Cursor = Cursors.WaitCursor;
            try
            {
                // The service calls run on a thread of their own: made from the UI thread, with its
                // synchronization context, a WCF call under Mono can wait forever for its reply. A
                // pool task could be run inline by the waiting UI thread.
                resultados = Task.Factory.StartNew(() => ServiceValidacao.ValidarArquivos(arquivos, certificado), TaskCreationOptions.LongRunning).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                new FormErro(ex).ShowDialog();
                return;
            }
            Cursor = Cursors.Default;

            var log = new List<TOLogProcessamentos>();
            // Results other than Sucesso and Erros leave Situacao unchanged, yet every result
            // still gets a log entry with its LogValidacao.
            foreach (var resultado in resultados)
            {
                if (resultado.Resultado == ResultadoValidacao.Sucesso)
                    resultado.Arquivo.Situacao = SituacaoArquivo.Validado;
                else if (resultado.Resultado == ResultadoValidacao.Erros)
                    resultado.Arquivo.Situacao = SituacaoArquivo.ErroValidacao;

                log.Add(new TOLogProcessamentos(resultado.Arquivo, resultado.LogValidacao));
            }
            // The status texts are refreshed before the modal log window opens.
            AtualizarSituacoes();

            new FormLog(log).ShowDialog();
        }

        void ImgEnviarClick(object sender, EventArgs e)
        {
            var arquivos = ArquivosMarcados.FindAll(a => a.Situacao == SituacaoArquivo.Validado);
            if (arquivos.Count == 0)
                return;

            var certificado = SelecionarCertificado();
            if (certificado == null)
                return;

            // FormEnvioArquivos performs the send while shown modally; its Log and
            // ResultadosProcessamento are read only after it closes.
            var form = new FormEnvioArquivos(arquivos, certificado);
            form.ShowDialog();

            // A failed send leaves the file validated unless the send removed its validated copy.
            // Failures recorded only in the results get their reason in the log shown.
            var log = form.Log ?? new List<TOLogProcessamentos>();
            foreach (var resultado in form.ResultadosProcessamento)
            {
                if (resultado.Sucesso)
                    resultado.Arquivo.Situacao = SituacaoArquivo.EnviadoComSucesso;
                else
                {
                    resultado.Arquivo.Situacao = File.Exists(resultado.Arquivo.CaminhoENomeValidado) ? SituacaoArquivo.Validado : SituacaoArquivo.NaoValidado;
                    // Entries are matched by exception reference, so a failure whose exception
                    // object is already in the form's log is not listed twice.
                    if (!log.Exists(registro => registro.Excecao == resultado.Excecao))
                        log.Add(new TOLogProcessamentos(resultado.Arquivo, null, resultado.Excecao));
                }
            }
            AtualizarSituacoes();

            // A send with only successes and an empty form log shows no window.
            if (log.Count > 0)
                new FormLog(log).ShowDialog();
        }

        void BtnResumoLivroClick(object sender, EventArgs e)
        {
            // Both validated and sent files can have their summaries exported.
            var arquivos = ArquivosMarcados.FindAll(a => a.Situacao == SituacaoArquivo.Validado || a.Situacao == SituacaoArquivo.EnviadoComSucesso);
            if (arquivos.Count == 0)
                return;

            using (var dialogo = new FolderBrowserDialog())
            {
                if (dialogo.ShowDialog() != DialogResult.OK)
                    return;

                // One failure stops the loop: files written before it stay on disk, and the
                // success message is skipped.
                try
                {
                    foreach (var arquivo in arquivos)
                    {
                        // Each summary is read and decrypted by HelperCriptografia, then written
                        // to the chosen folder; a file named LIVRO.txt becomes LIVRO_resumo.xml.
                        var xml = HelperCriptografia.Descriptografar(File.ReadAllBytes(arquivo.CaminhoENomeResumoLivro));
                        File.WriteAllText(Path.Combine(dialogo.SelectedPath, Path.GetFileNameWithoutExtension(arquivo.Nome) + "_resumo.xml"), xml);
                    }
                }
                catch (Exception ex)
                {
                    new FormErro(ex).ShowDialog();
                    return;
                }
            }

            MessageBox.Show(Resources.FormSelecaoArquivos_BtnResumoLivroClick_Arquivos_salvos_com_sucesso_, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        void ImgConfiguracoesClick(object sender, EventArgs e)
        {
            // Settings are edited in their own modal dialog; nothing here reads them back.
            new FormConfiguracoes().ShowDialog();
        }

        void ImgAtualizarClick(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // Follows the same pattern as validation: GetResult rethrows the update's own
                // exception, which reaches the catch below and is shown in FormErro.
                Task.Factory.StartNew(() => new Atualizador().ExecutarAtualizacao(), TaskCreationOptions.LongRunning).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                new FormErro(ex).ShowDialog();
                return;
            }
            Cursor = Cursors.Default;

            MessageBox.Show("Atualização concluída.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        void LvArquivosItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Every check toggle, whether made by the user or by code, recomputes which buttons
            // are enabled.
            AtualizarBotoes();
        }

        void ImgBotaoMouseEnter(object sender, EventArgs e)
        {
            var botao = (PictureBox)sender;
            // A disabled button keeps its disabled image when the mouse enters or leaves it.
            if (botao.Enabled)
                botao.Image = _imagensBotoes[botao][1];
        }

        void ImgBotaoMouseLeave(object sender, EventArgs e)
        {
            var botao = (PictureBox)sender;
            if (botao.Enabled)
                botao.Image = _imagensBotoes[botao][0];
        }

        static TOCertificadoDigital SelecionarCertificado()
        {
            var form = new FormSelecaoCertificadoDigital();
            // Any result other than OK yields null, which every caller treats as a cancelled
            // action.
            return form.ShowDialog() == DialogResult.OK ? form.CertificadoSelecionado : null;
        }

        void AdicionarArquivoNaLista(Arquivo arquivo)
        {
            _arquivos.Add(arquivo);
            // Subitem order must match the column order (Arquivo, CF/DF, Período, Empresa,
            // Situação), because AtualizarSituacoes writes the status at colSituacao.Index.
            lvArquivos.Items.Add(new ListViewItem(new[] { arquivo.Nome, arquivo.CFDF, arquivo.PeriodoReferencia, arquivo.NomeEmpresa, TextoSituacao(arquivo.Situacao) }) { Tag = arquivo });
        }

        void AtualizarSituacoes()
        {
            foreach (ListViewItem item in lvArquivos.Items)
            {
                // Only the status column is rewritten; the other columns keep the values from when
                // the file was added.
                item.SubItems[colSituacao.Index].Text = TextoSituacao(((Arquivo)item.Tag).Situacao);
            }
            AtualizarBotoes();
        }

        void AtualizarBotoes()
        {
            var marcados = ArquivosMarcados;

            // Each action button uses the same status filter as its click handler. With one
            // Validado file and one ErroValidacao file checked, both Validar and Enviar are
            // enabled.
            HabilitarBotao(imgAdicionarArquivos, _arquivos.Count < TotalMaximoArquivos);
            HabilitarBotao(imgExcluirArquivos, marcados.Count > 0);
            HabilitarBotao(imgMarcarTodos, marcados.Count < _arquivos.Count);
            HabilitarBotao(imgDesmarcarTodos, marcados.Count > 0);
            HabilitarBotao(imgValidar, marcados.Exists(a => a.Situacao != SituacaoArquivo.Validado));
            HabilitarBotao(imgEnviar, marcados.Exists(a => a.Situacao == SituacaoArquivo.Validado));
            btnResumoLivro.Enabled = marcados.Exists(a => a.Situacao == SituacaoArquivo.Validado || a.Situacao == SituacaoArquivo.EnviadoComSucesso);
        }

        void HabilitarBotao(PictureBox botao, bool habilitado)
        {
            botao.Enabled = habilitado;
            // Sets the normal image when enabled and the disabled image otherwise; only the mouse
            // handlers set the hover image.
            botao.Image = _imagensBotoes[botao][habilitado ? 0 : 2];
        }

        static string TextoSituacao(SituacaoArquivo situacao)
        {
            // Any status not named below, including NaoValidado, shows as "Não validado".
            switch (situacao)
            {
                case SituacaoArquivo.Validado:
                    return "Validado";
                case SituacaoArquivo.ErroValidacao:
                    return "Erro na validação";
                case SituacaoArquivo.EnviadoComSucesso:
                    return "Enviado com sucesso";
                default:
                    return "Não validado";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            imgAdicionarArquivos = new PictureBox();
            imgExcluirArquivos = new PictureBox();
            imgMarcarTodos = new PictureBox();
            imgDesmarcarTodos = new PictureBox();
            imgValidar = new PictureBox();
            imgEnviar = new PictureBox();
            imgConfiguracoes = new PictureBox();
            imgAtualizar = new PictureBox();
            lvArquivos = new ListView();
            colArquivo = new ColumnHeader();
            colCfdf = new ColumnHeader();
            colPeriodo = new ColumnHeader();
            colEmpresa = new ColumnHeader();
            colSituacao = new ColumnHeader();
            btnResumoLivro = new Button();
            lblVersao = new Label();
            ((ISupportInitialize)imgAdicionarArquivos).BeginInit();
            ((ISupportInitialize)imgExcluirArquivos).BeginInit();
            ((ISupportInitialize)imgMarcarTodos).BeginInit();
            ((ISupportInitialize)imgDesmarcarTodos).BeginInit();
            ((ISupportInitialize)imgValidar).BeginInit();
            ((ISupportInitialize)imgEnviar).BeginInit();
            ((ISupportInitialize)imgConfiguracoes).BeginInit();
            ((ISupportInitialize)imgAtualizar).BeginInit();
            SuspendLayout();
            // 
            // imgAdicionarArquivos
            // 
            imgAdicionarArquivos.BackColor = Color.Transparent;
            imgAdicionarArquivos.Cursor = Cursors.Hand;
            imgAdicionarArquivos.Location = new Point(15, 130);
            imgAdicionarArquivos.Name = "imgAdicionarArquivos";
            imgAdicionarArquivos.Size = new Size(120, 40);
            imgAdicionarArquivos.SizeMode = PictureBoxSizeMode.StretchImage;
            imgAdicionarArquivos.TabIndex = 0;
            imgAdicionarArquivos.TabStop = false;
            imgAdicionarArquivos.Click += ImgAdicionarArquivosClick;
            imgAdicionarArquivos.MouseEnter += ImgBotaoMouseEnter;
            imgAdicionarArquivos.MouseLeave += ImgBotaoMouseLeave;
            // 
            // imgExcluirArquivos
            // 
            imgExcluirArquivos.BackColor = Color.Transparent;
            imgExcluirArquivos.Cursor = Cursors.Hand;
            imgExcluirArquivos.Location = new Point(145, 130);
            imgExcluirArquivos.Name = "imgExcluirArquivos";
            imgExcluirArquivos.Size = new Size(120, 40);
            imgExcluirArquivos.SizeMode = PictureBoxSizeMode.StretchImage;
            imgExcluirArquivos.TabIndex = 1;
            imgExcluirArquivos.TabStop = false;
            imgExcluirArquivos.Click += ImgExcluirArquivosClick;
            imgExcluirArquivos.MouseEnter += ImgBotaoMouseEnter;
            imgExcluirArquivos.MouseLeave += ImgBotaoMouseLeave;
            // 
            // imgMarcarTodos
            // 
            imgMarcarTodos.BackColor = Color.Transparent;
            imgMarcarTodos.Cursor = Cursors.Hand;
            imgMarcarTodos.Location = new Point(275, 130);
            imgMarcarTodos.Name = "imgMarcarTodos";
            imgMarcarTodos.Size = new Size(120, 40);
            imgMarcarTodos.SizeMode = PictureBoxSizeMode.StretchImage;
            imgMarcarTodos.TabIndex = 2;
            imgMarcarTodos.TabStop = false;
            imgMarcarTodos.Click += ImgMarcarTodosClick;
            imgMarcarTodos.MouseEnter += ImgBotaoMouseEnter;
            imgMarcarTodos.MouseLeave += ImgBotaoMouseLeave;
            // 
            // imgDesmarcarTodos
            // 
            imgDesmarcarTodos.BackColor = Color.Transparent;
            imgDesmarcarTodos.Cursor = Cursors.Hand;
            imgDesmarcarTodos.Location = new Point(405, 130);
            imgDesmarcarTodos.Name = "imgDesmarcarTodos";
            imgDesmarcarTodos.Size = new Size(120, 40);
            imgDesmarcarTodos.SizeMode = PictureBoxSizeMode.StretchImage;
            imgDesmarcarTodos.TabIndex = 3;
            imgDesmarcarTodos.TabStop = false;
            imgDesmarcarTodos.Click += ImgDesmarcarTodosClick;
            imgDesmarcarTodos.MouseEnter += ImgBotaoMouseEnter;
            imgDesmarcarTodos.MouseLeave += ImgBotaoMouseLeave;
            // 
            // imgValidar
            // 
            imgValidar.BackColor = Color.Transparent;
            imgValidar.Cursor = Cursors.Hand;
            imgValidar.Location = new Point(535, 130);
            imgValidar.Name = "imgValidar";
            imgValidar.Size = new Size(120, 40);
            imgValidar.SizeMode = PictureBoxSizeMode.StretchImage;
            imgValidar.TabIndex = 4;
            imgValidar.TabStop = false;
            imgValidar.Click += ImgValidarClick;
            imgValidar.MouseEnter += ImgBotaoMouseEnter;
            imgValidar.MouseLeave += ImgBotaoMouseLeave;
            // 
            // imgEnviar
            // 
            imgEnviar.BackColor = Color.Transparent;
            imgEnviar.Cursor = Cursors.Hand;
            imgEnviar.Location = new Point(665, 130);
            imgEnviar.Name = "imgEnviar";
            imgEnviar.Size = new Size(120, 40);
            imgEnviar.SizeMode = PictureBoxSizeMode.StretchImage;
            imgEnviar.TabIndex = 5;
            imgEnviar.TabStop = false;
            imgEnviar.Click += ImgEnviarClick;
            imgEnviar.MouseEnter += ImgBotaoMouseEnter;
            imgEnviar.MouseLeave += ImgBotaoMouseLeave;
            // 
            // imgConfiguracoes
            // 
            imgConfiguracoes.BackColor = Color.Transparent;
            imgConfiguracoes.Cursor = Cursors.Hand;
            imgConfiguracoes.Location = new Point(710, 44);
            imgConfiguracoes.Name = "imgConfiguracoes";
            imgConfiguracoes.Size = new Size(32, 32);
            imgConfiguracoes.SizeMode = PictureBoxSizeMode.StretchImage;
            imgConfiguracoes.TabIndex = 6;
            imgConfiguracoes.TabStop = false;
            imgConfiguracoes.Click += ImgConfiguracoesClick;
            imgConfiguracoes.MouseEnter += ImgBotaoMouseEnter;
            imgConfiguracoes.MouseLeave += ImgBotaoMouseLeave;
            // 
            // imgAtualizar
            // 
            imgAtualizar.BackColor = Color.Transparent;
            imgAtualizar.Cursor = Cursors.Hand;
            imgAtualizar.Location = new Point(752, 44);
            imgAtualizar.Name = "imgAtualizar";
            imgAtualizar.Size = new Size(32, 32);
            imgAtualizar.SizeMode = PictureBoxSizeMode.StretchImage;
            imgAtualizar.TabIndex = 7;
            imgAtualizar.TabStop = false;
            imgAtualizar.Click += ImgAtualizarClick;
            imgAtualizar.MouseEnter += ImgBotaoMouseEnter;
            imgAtualizar.MouseLeave += ImgBotaoMouseLeave;
            // 
            // lvArquivos
            // 
            lvArquivos.CheckBoxes = true;
            lvArquivos.Columns.AddRange(new[] { colArquivo, colCfdf, colPeriodo, colEmpresa, colSituacao });
            lvArquivos.FullRowSelect = true;
            lvArquivos.Location = new Point(15, 180);
            lvArquivos.Name = "lvArquivos";
            lvArquivos.Size = new Size(770, 330);
            lvArquivos.TabIndex = 8;
            lvArquivos.UseCompatibleStateImageBehavior = false;
            lvArquivos.View = View.Details;
            lvArquivos.ItemChecked += LvArquivosItemChecked;
            // 
            // colArquivo
            // 
            colArquivo.Text = "Arquivo";
            colArquivo.Width = 220;
            // 
            // colCfdf
            // 
            colCfdf.Text = "CF/DF";
            colCfdf.Width = 105;
            // 
            // colPeriodo
            // 
            colPeriodo.Text = "Período";
            colPeriodo.Width = 65;
            // 
            // colEmpresa
            // 
            colEmpresa.Text = "Empresa";
            colEmpresa.Width = 220;
            // 
            // colSituacao
            // 
            colSituacao.Text = "Situação";
            colSituacao.Width = 135;
            // 
            // btnResumoLivro
            // 
            btnResumoLivro.Location = new Point(15, 522);
            btnResumoLivro.Name = "btnResumoLivro";
            btnResumoLivro.Size = new Size(120, 28);
            btnResumoLivro.TabIndex = 9;
            btnResumoLivro.Text = "Resumo do livro";
            btnResumoLivro.UseVisualStyleBackColor = true;
            btnResumoLivro.Click += BtnResumoLivroClick;
            // 
            // lblVersao
            // 
            lblVersao.BackColor = Color.Transparent;
            lblVersao.Location = new Point(585, 530);
            lblVersao.Name = "lblVersao";
            lblVersao.Size = new Size(200, 13);
            lblVersao.TabIndex = 10;
            lblVersao.Text = "Versão: 1.0.0.0";
            lblVersao.TextAlign = ContentAlignment.MiddleRight;
            // 
            // FormSelecaoArquivos
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(800, 560);
            Controls.Add(imgAdicionarArquivos);
            Controls.Add(imgExcluirArquivos);
            Controls.Add(imgMarcarTodos);
            Controls.Add(imgDesmarcarTodos);
            Controls.Add(imgValidar);
            Controls.Add(imgEnviar);
            Controls.Add(imgConfiguracoes);
            Controls.Add(imgAtualizar);
            Controls.Add(lvArquivos);
            Controls.Add(btnResumoLivro);
            Controls.Add(lblVersao);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "FormSelecaoArquivos";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Validador LFE";
            Load += FormSelecaoArquivosLoad;
            ((ISupportInitialize)imgAdicionarArquivos).EndInit();
            ((ISupportInitialize)imgExcluirArquivos).EndInit();
            ((ISupportInitialize)imgMarcarTodos).EndInit();
            ((ISupportInitialize)imgDesmarcarTodos).EndInit();
            ((ISupportInitialize)imgValidar).EndInit();
            ((ISupportInitialize)imgEnviar).EndInit();
            ((ISupportInitialize)imgConfiguracoes).EndInit();
            ((ISupportInitialize)imgAtualizar).EndInit();
            ResumeLayout(false);
        }
    }
}
