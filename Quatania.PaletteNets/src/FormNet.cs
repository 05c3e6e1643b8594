/*
 * Asks for the name of a new network of the given type. OK rejects an empty name or one already
 * used, and the dialog stays open after the message. An accepted name becomes a CdNet added to
 * netMan.Reti and saved into the drawing at once, and the dialog closes with OK.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Nome di una nuova rete di un tipo: un nome vuoto o già presente è rifiutato.
    /// </summary>
    public class FormNet : FormCampi
    {
        private TranslationManager diz;
        private CdNetManager netMan;
        private string netType;
        private TextBox tb_nome = new TextBox { Name = "tb_nome" };

        public FormNet(TranslationManager _diz, CdNetManager _netMan, string _netType)
        {
            diz = _diz;
            netMan = _netMan;
            netType = _netType;
            StartPosition = FormStartPosition.CenterScreen;
            Disponi(diz, diz.TrMsg("Nuova rete") + " " + netType, new[] { "Nome rete" }, new Control[] { tb_nome }, B_ok_Click);
        }

        private void B_ok_Click(object sender, EventArgs e)
        {
            // Spaces are trimmed, so a name made only of spaces counts as empty.
            string nome = tb_nome.Text.Trim();
            if (nome == "")
            {
                MessageBox.Show(diz.TrMsg("Inserire un nome!"), "CIVIL Design");
                return;
            }
            // The comparison ignores case, so "Acqua" is refused when "ACQUA" exists.
            if (netMan.Reti.Any(n => n.Nome.Equals(nome, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show(diz.TrMsg("Nome già esistente!\nInserire un'altro nome."), "CIVIL Design");
                return;
            }
            netMan.Reti.Add(new CdNet(nome, netType));
            // The list is saved right after the add, so the drawing holds the new network even
            // before any other edit.
            netMan.SaveNetworksInDrawing();
            DialogResult = DialogResult.OK;
        }
    }
}
