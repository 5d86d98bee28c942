using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Validador.Core.TO;
using Validador.Properties;

namespace Validador
{
    public class FormLog : Form
    {
        readonly List<TOLogProcessamentos> _log;

        IContainer components;
        ListView lvLog;
        ColumnHeader colDataHora;
        ColumnHeader colArquivo;
        ColumnHeader colDescricao;
        ColumnHeader colExcecao;
        Button btnGravarLog;
        Button btnFechar;

        public FormLog(List<TOLogProcessamentos> log)
        {
            InitializeComponent();
            _log = log ?? new List<TOLogProcessamentos>();

            foreach (var registro in _log)
            {
                lvLog.Items.Add(new ListViewItem(Campos(registro)));
            }
        }

        /// <summary>
        /// The same columns are shown in the list and written to the saved file.
        /// </summary>
        static string[] Campos(TOLogProcessamentos registro)
        {
            return new[]
                   {
                       registro.DataHora.ToString("dd/MM/yyyy HH:mm:ss"),
                       registro.Arquivo?.Nome ?? string.Empty,
                       registro.Descricao ?? string.Empty,
                       registro.Excecao?.Message ?? string.Empty
                   };
        }

        void BtnGravarLogClick(object sender, EventArgs e)
        {
            using (var dialogo = new SaveFileDialog())
            {
                dialogo.Title = Resources.FormLog_BtnGravarLogClick_Gravar_Log;
                dialogo.Filter = "Arquivo de texto (*.txt)|*.txt";
                dialogo.FileName = "LogProcessamento.txt";

                if (dialogo.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                btnGravarLog.Text = Resources.FormLog_BtnGravarLogClick_Salvando___;
                btnGravarLog.Enabled = false;
                btnGravarLog.Refresh();
                try
                {
                    File.WriteAllLines(dialogo.FileName, _log.Select(registro => string.Join(" - ", Campos(registro).Where(campo => campo.Length > 0))));
                }
                finally
                {
                    btnGravarLog.Text = Resources.FormLog_BtnGravarLogClick_Gravar_Log;
                    btnGravarLog.Enabled = true;
                }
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
            lvLog = new ListView();
            colDataHora = new ColumnHeader();
            colArquivo = new ColumnHeader();
            colDescricao = new ColumnHeader();
            colExcecao = new ColumnHeader();
            btnGravarLog = new Button();
            btnFechar = new Button();
            SuspendLayout();
            // 
            // lvLog
            // 
            lvLog.Columns.AddRange(new[] { colDataHora, colArquivo, colDescricao, colExcecao });
            lvLog.FullRowSelect = true;
            lvLog.Location = new Point(12, 12);
            lvLog.Name = "lvLog";
            lvLog.Size = new Size(660, 300);
            lvLog.TabIndex = 0;
            lvLog.UseCompatibleStateImageBehavior = false;
            lvLog.View = View.Details;
            // 
            // colDataHora
            // 
            colDataHora.Text = "Data/Hora";
            colDataHora.Width = 120;
            // 
            // colArquivo
            // 
            colArquivo.Text = "Arquivo";
            colArquivo.Width = 150;
            // 
            // colDescricao
            // 
            colDescricao.Text = "Descrição";
            colDescricao.Width = 220;
            // 
            // colExcecao
            // 
            colExcecao.Text = "Erro";
            colExcecao.Width = 160;
            // 
            // btnGravarLog
            // 
            btnGravarLog.Location = new Point(491, 322);
            btnGravarLog.Name = "btnGravarLog";
            btnGravarLog.Size = new Size(100, 23);
            btnGravarLog.TabIndex = 1;
            btnGravarLog.Text = Resources.FormLog_BtnGravarLogClick_Gravar_Log;
            btnGravarLog.UseVisualStyleBackColor = true;
            btnGravarLog.Click += BtnGravarLogClick;
            // 
            // btnFechar
            // 
            btnFechar.Location = new Point(597, 322);
            btnFechar.Name = "btnFechar";
            btnFechar.Size = new Size(75, 23);
            btnFechar.TabIndex = 2;
            btnFechar.Text = "Fechar";
            btnFechar.UseVisualStyleBackColor = true;
            btnFechar.Click += BtnFecharClick;
            // 
            // FormLog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(684, 357);
            Controls.Add(btnFechar);
            Controls.Add(btnGravarLog);
            Controls.Add(lvLog);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormLog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Log de Processamento";
            ResumeLayout(false);
        }
    }
}
