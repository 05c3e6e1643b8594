using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Impostazioni dei testi di un tipo di rete: valori delle etichette dei nodi e dei rami, altezza del
    /// testo, aggiornamento automatico. OK le scrive nelle impostazioni (la palette le salva nel file del tipo).
    /// </summary>
    public class FormTesti : FormCampi
    {
        private TranslationManager diz;
        private NetSettings ns;
        private TextBox tb_altezza = new TextBox { Name = "tb_altezza" };
        private CheckBox ck_aggiorna = new CheckBox { Name = "ck_aggiorna" };
        private List<CheckBox> ck_nodi;
        private List<CheckBox> ck_rami;

        public FormTesti(TranslationManager _diz, NetSettings _ns)
        {
            diz = _diz;
            ns = _ns;
            tb_altezza.Text = ns.TextHeight.ToString();
            ck_aggiorna.Checked = ns.TextAutoUpdate == 1;
            ck_aggiorna.Text = diz.TrMsg("Aggiornamento automatico");
            Disponi(diz, diz.TrMsg("Imposta Testi"), new[] { "Altezza testo [m]", "" }, new Control[] { tb_altezza, ck_aggiorna }, B_ok_Click);
            ck_aggiorna.SetBounds(10, ck_aggiorna.Top, 310, 22);
            //sopra le righe, i valori delle etichette dei nodi e dei rami
            foreach (Control c in Controls)
                c.Top += 140;
            ClientSize = new Size(ClientSize.Width, ClientSize.Height + 140);
            ck_nodi = Campi("Nodi", "ck_nodo_", CdNet.CampiNodo, ns.TextNodi, 10);
            ck_rami = Campi("Rami", "ck_ramo_", CdNet.CampiRamo, ns.TextRami, 170);
        }

        // Un gruppo di caselle, una per valore, spuntate quelle scelte.
        private List<CheckBox> Campi(string titolo, string prefisso, string[][] campi, string scelti, int x)
        {
            GroupBox gb = new GroupBox { Text = diz.TrMsg(titolo), Location = new Point(x, 5), Size = new Size(150, 135) };
            List<string> sc = scelti.Split(',').ToList();
            List<CheckBox> lista = campi.Select((c, i) => new CheckBox { Name = prefisso + c[0], Text = diz.TrMsg(c[1]), Tag = c[0],
                Checked = sc.Contains(c[0]), Location = new Point(10, 20 + 27 * i), AutoSize = true }).ToList();
            gb.Controls.AddRange(lista.ToArray());
            Controls.Add(gb);
            return lista;
        }

        private void B_ok_Click(object sender, EventArgs e)
        {
            double h;
            if (!double.TryParse(tb_altezza.Text, out h) || h <= 0)
            {
                MessageBox.Show(diz.TrMsg("Inserire un'altezza valida!"), "CIVIL Design");
                return;
            }
            ns.TextHeight = h;
            ns.TextNodi = string.Join(",", ck_nodi.Where(c => c.Checked).Select(c => (string)c.Tag));
            ns.TextRami = string.Join(",", ck_rami.Where(c => c.Checked).Select(c => (string)c.Tag));
            ns.TextAutoUpdate = ck_aggiorna.Checked ? 1 : 0;
            DialogResult = DialogResult.OK;
        }
    }
}
