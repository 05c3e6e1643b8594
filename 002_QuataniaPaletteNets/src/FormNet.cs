using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Nome di una nuova rete di un tipo: un nome vuoto o già presente è rifiutato.
    /// </summary>
    public class FormNet : Form
    {
        private TranslationManager diz;
        private CdNetManager netMan;
        private string netType;
        private TextBox tb_nome = new TextBox { Name = "tb_nome", Location = new Point(90, 12), Width = 180 };

        public FormNet(TranslationManager _diz, CdNetManager _netMan, string _netType)
        {
            diz = _diz;
            netMan = _netMan;
            netType = _netType;
            Text = diz.TrMsg("Nuova rete") + " " + netType;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(285, 80);
            BackColor = CDPaletteCommand.BgColor3;
            ForeColor = CDPaletteCommand.FgColor;
            Button b_ok = new Button { Name = "b_ok", Text = "OK", Location = new Point(110, 45), BackColor = CDPaletteCommand.BtColor };
            Button b_cancel = new Button { Name = "b_cancel", Text = diz.TrMsg("Annulla"), Location = new Point(195, 45), BackColor = CDPaletteCommand.BtColor, DialogResult = DialogResult.Cancel };
            b_ok.Click += B_ok_Click;
            AcceptButton = b_ok;
            CancelButton = b_cancel;
            Controls.AddRange(new Control[] { new Label { Text = diz.TrMsg("Nome rete"), Location = new Point(10, 15), AutoSize = true }, tb_nome, b_ok, b_cancel });
        }

        private void B_ok_Click(object sender, EventArgs e)
        {
            string nome = tb_nome.Text.Trim();
            if (nome == "")
            {
                MessageBox.Show(diz.TrMsg("Inserire un nome!"), "CIVIL Design");
                return;
            }
            if (netMan.Reti.Any(n => n.Nome.Equals(nome, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show(diz.TrMsg("Nome già esistente!\nInserire un'altro nome."), "CIVIL Design");
                return;
            }
            netMan.Reti.Add(new CdNet(nome, netType));
            netMan.SaveNetworksInDrawing();
            DialogResult = DialogResult.OK;
        }
    }
}
