/*
 * Shows a modal dialog that lists the current user's personal-store certificates that have a
 * private key and lets the user choose one for signing. The Load handler fills the list and stores
 * each certificate in its item's Tag. The Selecionar button, Enter and a double-click on the list
 * all run BtnSelecionarClick. That handler wraps a certificate that is within its dates in
 * TOCertificadoDigital and closes the dialog with OK. Cancelar or Esc closes it with Cancel and
 * leaves CertificadoSelecionado null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Validador.Core.TO;
using Validador.Properties;

namespace Validador
{
    public class FormSelecaoCertificadoDigital : Form
    {
        IContainer components;
        ListView lvCertificados;
        ColumnHeader colNome;
        ColumnHeader colEmissor;
        ColumnHeader colValidade;
        Button btnSelecionar;
        Button btnCancelar;

        public FormSelecaoCertificadoDigital()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set only after the chosen certificate passes the date check in BtnSelecionarClick.
        /// </summary>
        public TOCertificadoDigital CertificadoSelecionado { get; private set; }

        void FormSelecaoCertificadoDigitalLoad(object sender, EventArgs e)
        {
            // Only certificates with a private key can sign, so the others are not listed.
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                foreach (var certificado in store.Certificates)
                {
                    if (!certificado.HasPrivateKey)
                    {
                        continue;
                    }

                    // The values follow the column order: subject name, issuer name (the true flag
                    // asks for the issuer) and the NotAfter date.
                    var item = new ListViewItem(new[]
                                                {
                                                    certificado.GetNameInfo(X509NameType.SimpleName, false),
                                                    certificado.GetNameInfo(X509NameType.SimpleName, true),
                                                    certificado.NotAfter.ToString("dd/MM/yyyy")
                                                });
                    // BtnSelecionarClick casts this Tag back to X509Certificate2.
                    item.Tag = certificado;
                    lvCertificados.Items.Add(item);
                }
            }
            finally
            {
                store.Close();
            }
        }

        void BtnSelecionarClick(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one item is selected. With none selected, a message
            // is shown and the dialog stays open.
            if (lvCertificados.SelectedItems.Count == 0)
            {
                MessageBox.Show(Resources.FormSelecaoCertificadoDigital_btnSelecionar_Click_Selecione_um_Certificado_Digital);
                return;
            }

            var certificado = (X509Certificate2)lvCertificados.SelectedItems[0].Tag;

            // Expired and not-yet-valid certificates are still listed, so they are rejected here
            // against the local clock. For example, a NotAfter of yesterday shows the message and
            // keeps the dialog open.
            if (certificado.NotAfter < DateTime.Now || certificado.NotBefore > DateTime.Now)
            {
                MessageBox.Show(Resources.FormSelecaoCertificadoDigital_BtnSelecionarClick_Este_certificado_digital_não_está_válido_);
                return;
            }

            CertificadoSelecionado = new TOCertificadoDigital(certificado);
            DialogResult = DialogResult.OK;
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

        /// <summary>
        /// The list's DoubleClick and the button's Click share one handler. Load is attached here,
        /// so the list is filled when the form is first shown.
        /// </summary>
        void InitializeComponent()
        {
            lvCertificados = new ListView();
            colNome = new ColumnHeader();
            colEmissor = new ColumnHeader();
            colValidade = new ColumnHeader();
            btnSelecionar = new Button();
            btnCancelar = new Button();
            SuspendLayout();
            // 
            // lvCertificados
            // 
            lvCertificados.Columns.AddRange(new[] { colNome, colEmissor, colValidade });
            lvCertificados.FullRowSelect = true;
            lvCertificados.HideSelection = false;
            lvCertificados.Location = new Point(12, 12);
            lvCertificados.MultiSelect = false;
            lvCertificados.Name = "lvCertificados";
            lvCertificados.Size = new Size(560, 200);
            lvCertificados.TabIndex = 0;
            lvCertificados.UseCompatibleStateImageBehavior = false;
            lvCertificados.View = View.Details;
            lvCertificados.DoubleClick += BtnSelecionarClick;
            // 
            // colNome
            // 
            colNome.Text = "Emitido para";
            colNome.Width = 260;
            // 
            // colEmissor
            // 
            colEmissor.Text = "Emitido por";
            colEmissor.Width = 200;
            // 
            // colValidade
            // 
            colValidade.Text = "Válido até";
            colValidade.Width = 90;
            // 
            // btnSelecionar
            // 
            btnSelecionar.Location = new Point(416, 222);
            btnSelecionar.Name = "btnSelecionar";
            btnSelecionar.Size = new Size(75, 23);
            btnSelecionar.TabIndex = 1;
            btnSelecionar.Text = "Selecionar";
            btnSelecionar.UseVisualStyleBackColor = true;
            btnSelecionar.Click += BtnSelecionarClick;
            // 
            // btnCancelar
            // 
            btnCancelar.DialogResult = DialogResult.Cancel;
            btnCancelar.Location = new Point(497, 222);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new Size(75, 23);
            btnCancelar.TabIndex = 2;
            btnCancelar.Text = "Cancelar";
            btnCancelar.UseVisualStyleBackColor = true;
            // 
            // FormSelecaoCertificadoDigital
            // 
            AcceptButton = btnSelecionar;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancelar;
            ClientSize = new Size(584, 257);
            Controls.Add(btnCancelar);
            Controls.Add(btnSelecionar);
            Controls.Add(lvCertificados);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormSelecaoCertificadoDigital";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Seleção do Certificado Digital";
            Load += FormSelecaoCertificadoDigitalLoad;
            ResumeLayout(false);
        }
    }
}
