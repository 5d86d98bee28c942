/*
 * Extension methods that center a control inside its parent, setting Left and Top to half of the
 * leftover width and height.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Validador
{
    public static class FormsExtensions
    {
        public static void Centralizar(this Control Control)
        {
            CentralizarHorizontal(Control);
            CentralizarVertical(Control);
        }

        public static void CentralizarVertical(this Control Control)
        {
            // Example: a parent 101 high and a control 50 high give Top 25.
            Control.Top = (Control.Parent.Height - Control.Height) / 2;
        }

        public static void CentralizarHorizontal(this Control Control)
        {
            Control.Left = (Control.Parent.Width - Control.Width) / 2;
        }
    }
}
