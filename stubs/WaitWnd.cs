// Stand-in for the maker's wait window (WaitWnd): a small window with the message, no animation.
using System.Drawing;
using System.Windows.Forms;

namespace WaitWnd
{
    public enum GIF_TYPE { CONVEYOR }

    public class WaitWndFun
    {
        private readonly Form form;

        public WaitWndFun(string message, GIF_TYPE gifType, Color backColor, Color foreColor)
        {
            form = new Form { FormBorderStyle = FormBorderStyle.None, BackColor = backColor, Size = new Size(240, 60), ShowInTaskbar = false };
            form.Controls.Add(new Label { Text = message, ForeColor = foreColor, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }

        public void Show()
        {
            form.Show();
            CadHost.Host.Message(form.Controls[0].Text + "\n");
        }

        public void Close()
        {
            form.Close();
        }
    }
}
