using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Modifica rapida: riquadro con i dati principali del nodo o del ramo selezionato nel disegno.
    /// Il pulsante Modifica apre, dove sta il riquadro, la form di modifica della palette (cdpr).
    /// </summary>
    public class FormContext : Form
    {
        public CDPaletteReti cdpr;

        private readonly ListView lv_context = new ListView();
        private readonly Button b_modifica = new Button();
        private readonly CultureInfo ci = new CultureInfo("en-US");

        /// <summary>
        /// Uno tra junc e link è null; i valori hanno numDec decimali.
        /// </summary>
        public FormContext(CdJunction junc, CdLink link, int numDec, TranslationManager diz)
        {
            string fmt = "N" + numDec;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            KeyPreview = true;
            ClientSize = new Size(230, 160);
            BackColor = CDPaletteCommand.BgColor3;

            lv_context.Name = "lv_context";
            lv_context.View = View.Details;
            lv_context.HeaderStyle = ColumnHeaderStyle.None;
            lv_context.FullRowSelect = true;
            lv_context.Dock = DockStyle.Fill;
            lv_context.BackColor = CDPaletteCommand.BgColor3;
            lv_context.Columns.Add("", 130);
            lv_context.Columns.Add("", 90);

            b_modifica.Name = "b_modifica";
            b_modifica.Text = diz.TrMsg("Modifica");
            b_modifica.Dock = DockStyle.Bottom;
            b_modifica.FlatStyle = FlatStyle.Flat;
            b_modifica.BackColor = CDPaletteCommand.BtColor;
            b_modifica.Click += (s, e) => cdpr.PerformEdit(Location, this);

            if (junc != null)
            {
                Text = diz.TrMsg("Nodo") + " " + junc.Nome;
                Riga(diz.TrMsg("Tipo nodo"), diz.TrMsg(junc.Tipo == CdJunction.JUNCTION_TYPE.MANHOLE ? "Pozzetto" : "Raccordo"));
                Riga(diz.TrMsg("Quota testa [m]"), junc.Qt.ToString(fmt, ci));
                Riga(diz.TrMsg("Quota fondo [m]"), junc.Qf.ToString(fmt, ci));
                Riga(diz.TrMsg("Altezza [m]"), junc.H.ToString(fmt, ci));
                Riga(diz.TrMsg("Nome blocco"), junc.Blocco);
            }
            else if (link != null)
            {
                Text = diz.TrMsg("Ramo") + " " + link.Nome;
                Riga(diz.TrMsg("Materiale"), link.Material);
                Riga(diz.TrMsg("Lunghezza 2D [m]"), link.Lung2D().ToString(fmt, ci));
                Riga(diz.TrMsg("Offset iniziale [m]"), link.OffsetIN.ToString(fmt, ci));
                Riga(diz.TrMsg("Offset finale [m]"), link.OffsetOUT.ToString(fmt, ci));
            }

            // la lista riempie ciò che il pulsante, agganciato in basso per primo, lascia libero
            Controls.Add(lv_context);
            Controls.Add(b_modifica);
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
        }

        private void Riga(string dato, string valore)
        {
            lv_context.Items.Add(new ListViewItem(new[] { dato, valore }));
        }
    }
}
