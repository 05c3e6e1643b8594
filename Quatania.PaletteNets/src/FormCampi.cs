/*
 * A base dialog of label and field rows in the palette colours. A subclass creates its controls
 * and calls Disponi once from its constructor. Disponi lays out one row per field, sizes the form
 * to fit, and adds OK and Cancel. OK has no DialogResult of its own, so the handler passed in must
 * set it to close the form. Cancel closes with Cancel without calling anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Finestra di dialogo a righe etichetta-campo, con OK e Annulla, nei colori della palette.
    /// </summary>
    public class FormCampi : Form
    {
        protected void Disponi(TranslationManager diz, string titolo, string[] etichette, Control[] campi, EventHandler okClick)
        {
            Text = titolo;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Height is 30 px per row plus 45 for the buttons: four rows give 165.
            ClientSize = new Size(330, 30 * campi.Length + 45);
            BackColor = CDPaletteCommand.BgColor3;
            ForeColor = CDPaletteCommand.FgColor;
            for (int i = 0; i < campi.Length; i++)
            {
                // Labels are translated here, so callers pass untranslated keys.
                Controls.Add(new Label { Text = diz.TrMsg(etichette[i]), Location = new Point(10, 13 + 30 * i), AutoSize = true });
                campi[i].SetBounds(150, 10 + 30 * i, 170, 22);
                Controls.Add(campi[i]);
            }
            // The buttons sit 10 px below the last row, at y 30n+10.
            Button b_ok = new Button { Name = "b_ok", Text = "OK", Location = new Point(160, 30 * campi.Length + 10), BackColor = CDPaletteCommand.BtColor };
            Button b_cancel = new Button { Name = "b_cancel", Text = diz.TrMsg("Annulla"), Location = new Point(245, 30 * campi.Length + 10), BackColor = CDPaletteCommand.BtColor, DialogResult = DialogResult.Cancel };
            b_ok.Click += okClick;
            AcceptButton = b_ok;
            CancelButton = b_cancel;
            Controls.Add(b_ok);
            Controls.Add(b_cancel);
        }
    }
}
