/*
 * Edits the general settings object passed in. The constructor copies its values into the
 * controls, and Disponi lays them out. OK copies them back into that same object and writes it as
 * XML to the given path before closing with OK. Cancel closes without touching the object or the
 * file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Impostazioni generali: decimali, divisione degli archi, modifica rapida e quota inserita.
    /// OK le salva nel file dato.
    /// </summary>
    public class FormGeneralSettings : FormCampi
    {
        private TranslationManager diz;
        private GeneralSettings settings;
        private string path;
        private NumericUpDown nud_decimali = new NumericUpDown { Name = "nud_decimali", Minimum = 0, Maximum = 6 };
        private NumericUpDown nud_divArchi = new NumericUpDown { Name = "nud_divArchi", Minimum = 1, Maximum = 100 };
        private CheckBox ck_quickEdit = new CheckBox { Name = "ck_quickEdit" };
        private ComboBox cb_tipoQuota = new ComboBox { Name = "cb_tipoQuota", DropDownStyle = ComboBoxStyle.DropDownList };

        public FormGeneralSettings(TranslationManager _diz, GeneralSettings _settings, string _path)
        {
            diz = _diz;
            settings = _settings;
            path = _path;

            // NumericUpDown throws when a value lies outside its range, so NumDec must be 0 to 6
            // and NumDivArchi 1 to 100 before the form opens.
            nud_decimali.Value = settings.NumDec;
            nud_divArchi.Value = settings.NumDivArchi;
            // QuickEdit is stored as an int: 1 checks the box, any other value leaves it clear.
            ck_quickEdit.Checked = settings.QuickEdit == 1;
            cb_tipoQuota.Items.AddRange(new object[] { diz.TrMsg("Quota testa"), diz.TrMsg("Quota fondo") });
            // TipoQuota is the combo index, 0 for head elevation and 1 for bottom elevation; any
            // other value makes the ComboBox throw.
            cb_tipoQuota.SelectedIndex = settings.TipoQuota;

            string[] etichette = { "Numero decimali", "Segmenti per arco", "Modifica rapida", "Quota nodi inserita" };
            Control[] campi = { nud_decimali, nud_divArchi, ck_quickEdit, cb_tipoQuota };
            Disponi(diz, diz.TrMsg("Impostazioni generali"), etichette, campi, B_ok_Click);
        }

        private void B_ok_Click(object sender, EventArgs e)
        {
            settings.NumDec = (int)nud_decimali.Value;
            settings.NumDivArchi = (int)nud_divArchi.Value;
            settings.QuickEdit = ck_quickEdit.Checked ? 1 : 0;
            settings.TipoQuota = cb_tipoQuota.SelectedIndex;
            // The object is changed before the write, so if writing throws, the caller's settings
            // already hold the new values while DialogResult stays unset.
            ObjectSerializer.WriteXML(settings, path);
            DialogResult = DialogResult.OK;
        }
    }
}
