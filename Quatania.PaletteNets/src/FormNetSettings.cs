/*
 * Edits the settings of one network type. The constructor fills the prefixes and the two lists,
 * then selects the current defaults; Disponi lays out the rows. OK writes the values back into the
 * NetSettings object passed in. It then serializes that object to the XML file netMan gives for
 * the type and closes with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Impostazioni di un tipo di rete: prefissi dei nomi, blocco e tipo di linea predefiniti.
    /// OK le salva nel file XML del tipo.
    /// </summary>
    public class FormNetSettings : FormCampi
    {
        private TranslationManager diz;
        private string netType;
        private NetSettings ns;
        private CdNetManager netMan;
        private TextBox tb_prefissoNodi = new TextBox { Name = "tb_prefissoNodi" };
        private TextBox tb_prefissoRami = new TextBox { Name = "tb_prefissoRami" };
        private ComboBox cb_blocco = new ComboBox { Name = "cb_blocco", DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox cb_tipoLinea = new ComboBox { Name = "cb_tipoLinea", DropDownStyle = ComboBoxStyle.DropDownList };

        public FormNetSettings(TranslationManager _diz, string _netType, NetSettings _ns, CdNetManager _netMan)
        {
            diz = _diz;
            netType = _netType;
            ns = _ns;
            netMan = _netMan;

            tb_prefissoNodi.Text = ns.NodePrefix;
            tb_prefissoRami.Text = ns.LinkPrefix;
            // Blocks are listed only when netMan has junctions for this type, shown as file names
            // without path or extension; DefaultBlocco is matched against those names.
            if (netMan.NetJunctions.ContainsKey(netType))
                cb_blocco.Items.AddRange(netMan.NetJunctions[netType].Select(j => (object)Path.GetFileNameWithoutExtension(j.Blocco)).ToArray());
            // A default that is not in the list leaves nothing selected.
            cb_blocco.SelectedItem = ns.DefaultBlocco;
            // The linetype list holds the nome of each linetype known to netMan.
            cb_tipoLinea.Items.AddRange(netMan.Linetypes.Select(l => (object)l.nome).ToArray());
            cb_tipoLinea.SelectedItem = ns.DefaultTipoLinea;

            string[] etichette = { "Prefisso nodi", "Prefisso rami", "Blocco predefinito", "Tipo linea predefinito" };
            Control[] campi = { tb_prefissoNodi, tb_prefissoRami, cb_blocco, cb_tipoLinea };
            Disponi(diz, diz.TrMsg("Impostazioni ") + netType, etichette, campi, B_ok_Click);
        }

        private void B_ok_Click(object sender, EventArgs e)
        {
            // Prefixes are taken as typed, without trimming, and may be empty.
            ns.NodePrefix = tb_prefissoNodi.Text;
            ns.LinkPrefix = tb_prefissoRami.Text;
            // With nothing selected, SelectedItem is null and the old default is kept.
            ns.DefaultBlocco = (string)cb_blocco.SelectedItem ?? ns.DefaultBlocco;
            ns.DefaultTipoLinea = (string)cb_tipoLinea.SelectedItem ?? ns.DefaultTipoLinea;
            //Salva nel file xml le impostazioni sul tipo di rete
            ObjectSerializer.WriteXML(ns, netMan.GetNetworkSettingPath(netType));
            DialogResult = DialogResult.OK;
        }
    }
}
