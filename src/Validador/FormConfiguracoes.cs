/*
 * Dialog for one setting, the maximum number of errors kept in the log. On load it copies
 * HelperXml.DadosConfiguracao.QuantidadeErros into the spin box. Salvar writes the value back
 * through the same property and closes; Cancelar just closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Validador.Core.Util;

namespace Validador
{
    public class FormConfiguracoes : Form
    {
        IContainer components;
        Label lblQuantidadeErros;
        NumericUpDown numQuantidadeErros;
        Button btnSalvar;
        Button btnCancelar;

        public FormConfiguracoes()
        {
            InitializeComponent();
        }

        void FormConfiguracoesLoad(object sender, EventArgs e)
        {
            // Clamping keeps the Value setter from throwing ArgumentOutOfRangeException: a stored
            // 0 shows as 1, a stored 250000 as 100000.
            numQuantidadeErros.Value = Math.Max(numQuantidadeErros.Minimum, Math.Min(numQuantidadeErros.Maximum, HelperXml.DadosConfiguracao.QuantidadeErros));
        }

        void BtnSalvarClick(object sender, EventArgs e)
        {
            var config = HelperXml.DadosConfiguracao;
            config.QuantidadeErros = (int)numQuantidadeErros.Value;
            // The edited object is assigned back through the property setter rather than only
            // changed in place.
            HelperXml.DadosConfiguracao = config;
            Close();
        }

        void BtnCancelarClick(object sender, EventArgs e)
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
            lblQuantidadeErros = new Label();
            numQuantidadeErros = new NumericUpDown();
            btnSalvar = new Button();
            btnCancelar = new Button();
            ((ISupportInitialize)numQuantidadeErros).BeginInit();
            SuspendLayout();
            // 
            // lblQuantidadeErros
            // 
            lblQuantidadeErros.AutoSize = true;
            lblQuantidadeErros.Location = new Point(12, 17);
            lblQuantidadeErros.Name = "lblQuantidadeErros";
            lblQuantidadeErros.Size = new Size(180, 13);
            lblQuantidadeErros.TabIndex = 0;
            lblQuantidadeErros.Text = "Quantidade máxima de erros no log:";
            // 
            // numQuantidadeErros
            // 
            numQuantidadeErros.Location = new Point(200, 15);
            numQuantidadeErros.Maximum = 100000;
            numQuantidadeErros.Minimum = 1;
            numQuantidadeErros.Name = "numQuantidadeErros";
            numQuantidadeErros.Size = new Size(80, 20);
            numQuantidadeErros.TabIndex = 1;
            numQuantidadeErros.Value = 100;
            // 
            // btnSalvar
            // 
            btnSalvar.Location = new Point(124, 50);
            btnSalvar.Name = "btnSalvar";
            btnSalvar.Size = new Size(75, 23);
            btnSalvar.TabIndex = 2;
            btnSalvar.Text = "Salvar";
            btnSalvar.UseVisualStyleBackColor = true;
            btnSalvar.Click += BtnSalvarClick;
            // 
            // btnCancelar
            // 
            btnCancelar.Location = new Point(205, 50);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new Size(75, 23);
            btnCancelar.TabIndex = 3;
            btnCancelar.Text = "Cancelar";
            btnCancelar.UseVisualStyleBackColor = true;
            btnCancelar.Click += BtnCancelarClick;
            // 
            // FormConfiguracoes
            // 
            AcceptButton = btnSalvar;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancelar;
            ClientSize = new Size(294, 85);
            Controls.Add(lblQuantidadeErros);
            Controls.Add(numQuantidadeErros);
            Controls.Add(btnSalvar);
            Controls.Add(btnCancelar);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormConfiguracoes";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Configurações";
            Load += FormConfiguracoesLoad;
            ((ISupportInitialize)numQuantidadeErros).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
