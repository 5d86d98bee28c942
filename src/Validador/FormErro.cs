/*
 * Error window that shows an exception's message and full text, and can report both to a remote
 * service. Reporting asks for a digital certificate and builds a MensagemExcecao from the label,
 * the details box and the certificate's CNPJ or CPF. It sends the message on a pool thread through
 * ClienteValidacaoLVR, with both buttons disabled until the send ends.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Validador.Core.ServiceReferences;
using Validador.Core.SvcValidarLivro;
using Validador.Core.TO;
using Validador.Properties;

namespace Validador
{
    public class FormErro : Form
    {
        IContainer components;
        Label lblMensagem;
        TextBox txtDetalhes;
        Button btnReportar;
        Button btnFechar;

        /// <summary>
        /// A null exception leaves both the message label and the details box empty.
        /// </summary>
        public FormErro(Exception excecao)
            : this(excecao?.Message, excecao)
        { }

        public FormErro(string mensagem, Exception excecao)
        {
            InitializeComponent();
            lblMensagem.Text = mensagem;
            txtDetalhes.Text = excecao?.ToString();
        }

        async void BtnReportarClick(object sender, EventArgs e)
        {
            TOCertificadoDigital certificado;
            // Only CertificadoSelecionado decides whether to go on; the ShowDialog result is not
            // checked.
            using (var form = new FormSelecaoCertificadoDigital())
            {
                form.ShowDialog(this);
                certificado = form.CertificadoSelecionado;
            }

            if (certificado == null)
            {
                MessageBox.Show(Resources.FormErro_BtnReportarClick_Não_foi_possível_encontrar_nenhum_Certificado_Digital__Por_favor__insira_um_Certificado_,
                    Resources.FormErro_BtnReportarClick_Certificado_Digital_necessário);
                return;
            }

            // When isECnpj holds for the certificate's X509, its cnpj is sent, otherwise its CPF.
            var mensagem = new MensagemExcecao
                           {
                               Mensagem = lblMensagem.Text,
                               Detalhes = txtDetalhes.Text,
                               DocumentoCertificado = certificado.isECnpj(certificado.X509) ? certificado.cnpj : certificado.CPF
                           };

            // The caption is saved so the finally block can restore it whether the send succeeds
            // or fails.
            var textoBotao = btnReportar.Text;
            btnReportar.Text = Resources.FormErro_BtnReportarClick_Aguarde___;
            btnReportar.Enabled = false;
            btnFechar.Enabled = false;
            try
            {
                // The send runs off the UI thread so the window stays responsive. After the await,
                // the code resumes on the UI thread, where the message boxes and button resets may
                // touch the controls.
                await Task.Run(() =>
                {
                    using (var cliente = new ClienteValidacaoLVR(certificado))
                    {
                        cliente.IncluirRegistroExcecao(mensagem);
                    }
                });
                MessageBox.Show(Resources.FormErro_BtnReportarClick_Os_detalhes_do_erro_foram_enviados_com_sucesso);
            }
            catch (Exception)
            {
                // Any failure, including one in the client's construction or disposal, shows this
                // same generic message, and the exception itself is dropped.
                MessageBox.Show(Resources.FormErro_BtnReportarClick_Ocorreu_um_erro_ao_enviar_os_detalhes_do_erro_, Resources.FormErro_BtnReportarClick_Erro,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                btnReportar.Text = textoBotao;
                btnReportar.Enabled = true;
                btnFechar.Enabled = true;
            }
        }

        void BtnFecharClick(object sender, EventArgs e)
        {
            Close();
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
            lblMensagem = new Label();
            txtDetalhes = new TextBox();
            btnReportar = new Button();
            btnFechar = new Button();
            SuspendLayout();
            // 
            // lblMensagem
            // 
            lblMensagem.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblMensagem.Location = new Point(12, 12);
            lblMensagem.Name = "lblMensagem";
            lblMensagem.Size = new Size(496, 40);
            lblMensagem.TabIndex = 3;
            // 
            // txtDetalhes
            // 
            txtDetalhes.Location = new Point(12, 58);
            txtDetalhes.Multiline = true;
            txtDetalhes.Name = "txtDetalhes";
            txtDetalhes.ReadOnly = true;
            txtDetalhes.ScrollBars = ScrollBars.Both;
            txtDetalhes.Size = new Size(496, 220);
            txtDetalhes.TabIndex = 2;
            txtDetalhes.WordWrap = false;
            // 
            // btnReportar
            // 
            btnReportar.Location = new Point(352, 290);
            btnReportar.Name = "btnReportar";
            btnReportar.Size = new Size(75, 23);
            btnReportar.TabIndex = 1;
            btnReportar.Text = "Reportar";
            btnReportar.UseVisualStyleBackColor = true;
            btnReportar.Click += BtnReportarClick;
            // 
            // btnFechar
            // 
            btnFechar.Location = new Point(433, 290);
            btnFechar.Name = "btnFechar";
            btnFechar.Size = new Size(75, 23);
            btnFechar.TabIndex = 0;
            btnFechar.Text = "Fechar";
            btnFechar.UseVisualStyleBackColor = true;
            btnFechar.Click += BtnFecharClick;
            // 
            // FormErro
            // 
            AcceptButton = btnFechar;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(520, 325);
            Controls.Add(btnFechar);
            Controls.Add(btnReportar);
            Controls.Add(txtDetalhes);
            Controls.Add(lblMensagem);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormErro";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Erro";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
