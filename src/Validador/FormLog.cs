/*
 * Window that shows processing log entries as text and can save that same text to a file. The
 * constructor formats the entries once through Linhas into the read-only box. The save button asks
 * for a path and calls Linhas again, writing one string per entry.
 */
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
        TextBox txtLog;
        Button btnGravarLog;
        Button btnFechar;

        public FormLog(List<TOLogProcessamentos> log)
        {
            InitializeComponent();
            // A null list is replaced by an empty one, so the display and the save produce no
            // lines instead of throwing.
            _log = log ?? new List<TOLogProcessamentos>();
            // Entry texts may hold bare LF or CRLF breaks. Turning CRLF into LF first and then LF
            // into Environment.NewLine gives every break the form the TextBox needs to show it,
            // without producing a doubled CR.
            txtLog.Text = string.Join(Environment.NewLine, Linhas()).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        /// <summary>
        /// One entry a line, the same in the window and in the saved file; a validation log spans
        /// several lines.
        /// </summary>
        IEnumerable<string> Linhas()
        {
            // Empty fields are dropped before joining, so an entry with only a date and a
            // description reads "date - description", with no dangling separators.
            return _log.Select(registro => string.Join(" - ", new[]
                   {
                       registro.DataHora.ToString("dd/MM/yyyy HH:mm:ss"),
                       registro.Arquivo?.Nome ?? string.Empty,
                       registro.Descricao ?? string.Empty,
                       registro.Excecao?.Message ?? string.Empty
                   }.Where(campo => campo.Length > 0)));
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
                // Refresh repaints the button now, because the synchronous write below keeps the
                // message loop from painting it.
                btnGravarLog.Refresh();
                try
                {
                    // A write failure propagates out of the handler after the finally block
                    // restores the button.
                    File.WriteAllLines(dialogo.FileName, Linhas());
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
            txtLog = new TextBox();
            btnGravarLog = new Button();
            btnFechar = new Button();
            SuspendLayout();
            // 
            // txtLog
            // 
            txtLog.Location = new Point(12, 12);
            txtLog.Multiline = true;
            txtLog.Name = "txtLog";
            txtLog.ReadOnly = true;
            txtLog.ScrollBars = ScrollBars.Both;
            txtLog.Size = new Size(660, 300);
            txtLog.TabIndex = 2;
            txtLog.WordWrap = false;
            // 
            // btnGravarLog
            // 
            btnGravarLog.Location = new Point(491, 322);
            btnGravarLog.Name = "btnGravarLog";
            btnGravarLog.Size = new Size(100, 23);
            btnGravarLog.TabIndex = 0;
            btnGravarLog.Text = Resources.FormLog_BtnGravarLogClick_Gravar_Log;
            btnGravarLog.UseVisualStyleBackColor = true;
            btnGravarLog.Click += BtnGravarLogClick;
            // 
            // btnFechar
            // 
            btnFechar.Location = new Point(597, 322);
            btnFechar.Name = "btnFechar";
            btnFechar.Size = new Size(75, 23);
            btnFechar.TabIndex = 1;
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
            Controls.Add(txtLog);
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
