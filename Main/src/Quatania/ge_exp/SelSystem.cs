/*
 * A dialog for entering a source coordinate system code and a geoid code, and for picking an
 * altitude mode. On OK the system code is looked up through Main.InizializzaDesc, which also fills
 * the description. The geoid code goes through Main.gestioneQuote, which fills the geoid
 * description, the grid path, the interpolation type and the unit. Codice and CartSystDesc are the
 * caller's own builders and are rewritten in place. After ShowDialog the caller reads every result
 * from the properties.
 */
using System;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using KmlConverter;

namespace Quatania.ge_exp
{
    /// <summary>
    /// Finestra di scelta del sistema di coordinate di origine, del suo geoide e del modo di quota.
    /// </summary>
    public class SelSystem : Form
    {
        /// <summary>
        /// The order of this array matches the order of the combo items, so a combo index maps
        /// straight to a mode here and back through Array.IndexOf in the constructor.
        /// </summary>
        private static readonly altitudeModeEnum[] modi = { altitudeModeEnum.clampToGround, altitudeModeEnum.relativeToGround, altitudeModeEnum.absolute, altitudeModeEnum.dependOnEntity };
        private TextBox txtSistema = new TextBox { Name = "txtSistema" };
        private TextBox txtGeoide = new TextBox { Name = "txtGeoide", Text = "EGM96" };
        private ComboBox cmbQuota = new ComboBox { Name = "cmbQuota", DropDownStyle = ComboBoxStyle.DropDownList };

        /// <summary>
        /// Codice and CartSystDesc are the builders passed to the constructor, so whatever OK
        /// writes into them is seen by the caller without a copy.
        /// </summary>
        public StringBuilder Codice { get; }
        public StringBuilder CartSystDesc { get; }
        public StringBuilder Geoidcode { get; } = new StringBuilder("", 20);
        public StringBuilder Gridfullpath { get; } = new StringBuilder("", 260);
        public StringBuilder OriginGeoidDesc { get; } = new StringBuilder("", 500);
        public int GeotipoInterp { get { return geotipoInterp; } }
        public int Geounit { get { return geounit; } }
        /// <summary>
        /// Reads the mode through the combo's index into modi; index 0 gives clampToGround.
        /// </summary>
        public altitudeModeEnum AltitudeMode { get { return modi[cmbQuota.SelectedIndex]; } }

        private readonly StringBuilder cartsystcod;
        private int geotipoInterp;
        private int geounit;

        public SelSystem(StringBuilder codice, StringBuilder descrizione, StringBuilder cartsystcod, ResourceManager rm, altitudeModeEnum altitudeMode)
        {
            Codice = codice;
            CartSystDesc = descrizione;
            this.cartsystcod = cartsystcod;
            Text = rm.GetString("sel_title");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(360, 150);
            txtSistema.Text = codice.ToString();
            foreach (altitudeModeEnum m in modi)
                cmbQuota.Items.Add(rm.GetString("alt_" + m));
            cmbQuota.SelectedIndex = Array.IndexOf(modi, altitudeMode);
            // With DialogResult set, the dialog closes with OK after BtnOK_Click runs, even when a
            // code is rejected. A rejection shows only as an empty Codice or Geoidcode.
            Button btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(190, 115) };
            Button btnAnnulla = new Button { Name = "btnAnnulla", Text = rm.GetString("cancel"), DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(275, 115) };
            btnOK.Click += BtnOK_Click;
            AcceptButton = btnOK;
            CancelButton = btnAnnulla;
            string[] etichette = { rm.GetString("sel_system"), rm.GetString("sel_geoid"), rm.GetString("sel_altitude") };
            Control[] campi = { txtSistema, txtGeoide, cmbQuota };
            // Rows are 32 px apart: the label sits at y 13+32i and the field at 10+32i. The last
            // row (i = 2) is at 77/74, above the buttons at 115.
            for (int i = 0; i < campi.Length; i++)
            {
                Controls.Add(new Label { Text = etichette[i], Location = new System.Drawing.Point(10, 13 + 32 * i), AutoSize = true });
                campi[i].SetBounds(150, 10 + 32 * i, 200, 22);
                Controls.Add(campi[i]);
            }
            Controls.Add(btnOK);
            Controls.Add(btnAnnulla);
        }

        // Descrizione e proiezione vengono dalla libreria dei sistemi; un codice che non conosce viene svuotato, come il geoide.
        private void BtnOK_Click(object sender, EventArgs e)
        {
            Codice.Clear().Append(txtSistema.Text.Trim());
            // The description is cleared first, so an empty code leaves no stale description
            // behind.
            CartSystDesc.Clear();
            if (Codice.Length > 0 && Main.InizializzaDesc(Codice, CartSystDesc, cartsystcod) == 0)
                Codice.Clear();

            Geoidcode.Clear().Append(txtGeoide.Text.Trim());
            // An empty geoid code skips the lookup, and OriginGeoidDesc, Gridfullpath and the two
            // numbers keep their earlier contents.
            if (Geoidcode.Length > 0)
            {
                StringBuilder msg = new StringBuilder("", 500);
                // A return of 0 means the geoid was not accepted, and msg then holds the text
                // shown to the user. Otherwise geounit and geotipoInterp are written through ref.
                if (Main.gestioneQuote(OriginGeoidDesc, Geoidcode, ref geounit, Gridfullpath, ref geotipoInterp, msg) == 0)
                {
                    MessageBox.Show(msg.ToString());
                    Geoidcode.Clear();
                }
            }
        }
    }
}
