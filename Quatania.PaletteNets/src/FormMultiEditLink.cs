/*
 * A borderless dialog that applies the same edits to a whole list of links in one net. A field
 * left blank keeps each link's current value, and a filled field overwrites that value on all
 * links. The constructor fills the combo boxes through Init, then wires one validation handler to
 * the numeric boxes and a handler for closing. Validation parses each box and, for the offsets and
 * the diameter, runs ControllaOffset or ControllaDiametro over every link, taking any blank
 * companion value from the link itself. Closing with OK writes the filled values, then updates
 * each link and redraws labels if at least one field was set.
 */
using Quatania.GenericDatoMgd;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    public partial class FormMultiEditLink : Form
    {
        /// <summary>
        /// Translator used for labels, combo entries and tooltip texts.
        /// </summary>
        private TranslationManager diz;

        /// <summary>
        /// Links being edited: both checks loop over this list, and the closing handler writes
        /// straight into these objects.
        /// </summary>
        private List<CdLink> rami;
        /// <summary>
        /// Net owning the links; it supplies each link's end junctions and performs UpdateLink and
        /// DisegnaTesti.
        /// </summary>
        private CdNet net;
        private CdNetManager netman;
        /// <summary>
        /// One tooltip shared by every box for rejected-value warnings.
        /// </summary>
        private ToolTip toolTip = new ToolTip();

        public FormMultiEditLink(TranslationManager _diz, List<CdLink> _rami, CdNet _net, CdNetManager _netman)
        {
            // Controls must exist before the colors, translation and Init below touch them.
            InitializeComponent();

            diz = _diz;
            rami = _rami;
            net = _net;
            netman = _netman;

            BackColor = CDPaletteCommand.BgColor3;
            groupBox1.ForeColor = CDPaletteCommand.FgColor;
            groupBox3.ForeColor = CDPaletteCommand.FgColor;

            b_ok.BackColor = b_cancel.BackColor = System.Drawing.Color.Gray;

            TranslateForm.Translate(this.Controls, diz);

            // Handlers are attached only after Init, so the initial selections Init sets raise
            // none of them.
            Init();

            FormClosing += FormMultiEditLink_FormClosing;

            // One shared handler picks its branch by sender; setting e.Cancel keeps focus in the
            // box until its text is acceptable.
            tb_diametro.Validating += Tb_Validating;
            tb_numEl.Validating += Tb_Validating;
            tb_offsetIN.Validating += Tb_Validating;
            tb_offsetOUT.Validating += Tb_Validating;
            tb_spessore.Validating += Tb_Validating;

            cb_tipo.SelectedIndexChanged += Cb_tipo_SelectedIndexChanged;
        }

        /// <summary>
        /// Index 0 is the blank entry from Init and means the type is left unchanged, so the text
        /// box is disabled and its text is ignored on closing. Index 1 labels the box as a
        /// description and index 2 as equipment.
        /// </summary>
        private void Cb_tipo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_tipo.SelectedIndex == 0)
            {
                l_desc.Text = "-";
                l_desc.Enabled = tb_desc.Enabled = false;
            }
            else
            {
                if (cb_tipo.SelectedIndex == 1)
                {
                    l_desc.Text = diz.TrMsg("Descrizione");
                    l_desc.Enabled = tb_desc.Enabled = true;
                }
                else
                {
                    l_desc.Text = diz.TrMsg("Equipaggiamento");
                    l_desc.Enabled = tb_desc.Enabled = true;
                }
            }
        }



        /// <summary>
        /// An empty text is always accepted and means "keep each link's value". A text that fails
        /// to parse or falls out of range cancels validation. Offsets and diameter must be at least
        /// zero, thickness above zero and the parallel count a positive integer. Only the clearance
        /// checks show a tooltip.
        /// </summary>
        private void Tb_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double val = 0;
            toolTip.AutoPopDelay = 3000;
            toolTip.InitialDelay = 500;
            toolTip.IsBalloon = false;
            toolTip.ToolTipTitle = diz.TrMsg("Attenzione");
            toolTip.ToolTipIcon = ToolTipIcon.Warning;

            if (sender == tb_offsetIN)
            {
                if (tb_offsetIN.Text != "")
                {
                    if (!double.TryParse(tb_offsetIN.Text, out val))
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (val < 0)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // -1 marks a blank diameter or thickness so that ControllaOffset substitutes
                    // each link's own value.
                    double diam = -1;
                    double thick = -1;

                    if (tb_diametro.Text != "")
                    {
                        diam = Convert.ToDouble(tb_diametro.Text);
                    }

                    if (tb_spessore.Text != "")
                    {
                        thick = Convert.ToDouble(tb_spessore.Text);
                    }

                    // Example: junction height 2.0, offset 1.5, diameter 0.4, thickness 0.05 gives
                    // 2.0 - 1.5 - 0.4 - 0.1 = 0.0, which is not above zero, so the value is
                    // rejected.
                    if (ControllaOffset(val, diam, true, thick)==0)
                    {
                        toolTip.Show(diz.TrMsg("Il valore non è compatibile con la minima altezza dei nodi collegati!"), tb_offsetIN, 3000);
                        e.Cancel = true;
                        return;
                    }
                }
            }
            else if (sender == tb_offsetOUT)
            {
                if (tb_offsetOUT.Text != "")
                {
                    if (!double.TryParse(tb_offsetOUT.Text, out val))
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (val < 0)
                    {
                        e.Cancel = true;
                        return;
                    }

                    double diam = -1;
                    double thick = -1;

                    if (tb_diametro.Text != "")
                    {
                        diam = Convert.ToDouble(tb_diametro.Text);
                    }

                    if (tb_spessore.Text != "")
                    {
                        thick = Convert.ToDouble(tb_spessore.Text);
                    }

                    // Same test, against the end junction of each link instead of the start one.
                    if (ControllaOffset(val, diam, false, thick) == 0)
                    {
                        toolTip.Show(diz.TrMsg("Il valore non è compatibile con la minima altezza dei nodi collegati!"), tb_offsetOUT, 3000);
                        e.Cancel = true;
                        return;
                    }
                }
            }
            else if (sender == tb_numEl)
            {
                if (tb_numEl.Text != "")
                {
                    int numEl = 0;

                    if(!int.TryParse(tb_numEl.Text, out numEl))
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Zero or negative counts are rejected.
                    if (numEl <= 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            else if (sender == tb_diametro)
            {
                if (tb_diametro.Text != "")
                {
                    if (!double.TryParse(tb_diametro.Text, out val))
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (val < 0)
                    {
                        e.Cancel = true;
                        return;
                    }


                    // -1 marks blank neighbour boxes so that ControllaDiametro uses each link's
                    // current offsets and thickness.
                    double offINCurr = -1;
                    double offOUTCurr = -1;
                    double thick = -1;

                    if (tb_offsetIN.Text != "")
                    {
                        offINCurr = Convert.ToDouble(tb_offsetIN.Text);
                    }

                    if (tb_offsetOUT.Text != "")
                    {
                        offOUTCurr = Convert.ToDouble(tb_offsetOUT.Text);
                    }

                    if (tb_spessore.Text != "")
                    {
                        thick = Convert.ToDouble(tb_spessore.Text);
                    }

                    if (ControllaDiametro(val, offINCurr, offOUTCurr, thick) == 0)
                    {
                        toolTip.Show(diz.TrMsg("Il valore non è compatibile con la minima altezza dei nodi collegati!"), tb_diametro, 3000);
                        e.Cancel = true;
                        return;
                    }
                }
            }
            else if (sender == tb_spessore)
            {
                if (tb_spessore.Text != "")
                {
                    if (!double.TryParse(tb_spessore.Text, out val))
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Unlike offsets and diameter, a thickness of zero is rejected.
                    if (val <= 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every close but acts only for OK; any other result leaves the links untouched.
        /// Each filled field is assigned to all links and counted in modifiche.
        /// </summary>
        private void FormMultiEditLink_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                int modifiche = 0;

                // Settings for the net's type and the decimal count, both passed to UpdateLink and
                // DisegnaTesti.
                NetSettings ns = netman.NetworksSettings[net.Tipo];
                int ndec = netman.Settings.NumDec;

                #region assegna i nuovi parametri
                if (tb_diametro.Text != "")
                {
                    double val = Convert.ToDouble(tb_diametro.Text);
                    rami.ForEach(t => t.Diameter = val);
                    modifiche++;
                }

                if (tb_spessore.Text != "")
                {
                    double val = Convert.ToDouble(tb_spessore.Text);
                    rami.ForEach(t => t.Thickness = val);
                    modifiche++;
                }

                if (tb_numEl.Text != "")
                {
                    // The text is converted inside the lambda, once per link.
                    rami.ForEach(t => t.NumParallelPipes = Convert.ToInt32(tb_numEl.Text));
                    modifiche++;
                }

                // cb_material holds a blank entry followed by material names; blank means
                // unchanged.
                if(cb_material.Text != "")
                {
                    rami.ForEach(t => t.Material = cb_material.Text);
                    modifiche++;
                }

                // The text is stored as Equipment whichever label the box showed, unless the blank
                // type disabled the box.
                if(tb_desc.Enabled && tb_desc.Text != "")
                {
                    rami.ForEach(t => t.Equipment = tb_desc.Text);
                    modifiche++;
                }

                // cb_tipo.Text is empty only for the blank entry. Index 1 (pipe) becomes PIPE and
                // index 2 (infrastructure) becomes INFRASTRUCTURE.
                if(cb_tipo.Text != "")
                {
                    rami.ForEach(t => t.LinkType = cb_tipo.SelectedIndex == 1 ? CdLink.LINK_TYPE.PIPE : CdLink.LINK_TYPE.INFRASTRUCTURE);
                    modifiche++;
                }

                if(tb_offsetIN.Text != "")
                {
                    double val = Convert.ToDouble(tb_offsetIN.Text);
                    rami.ForEach(t => t.OffsetIN = val);
                    modifiche++;
                }

                if (tb_offsetOUT.Text != "")
                {
                    double val = Convert.ToDouble(tb_offsetOUT.Text);
                    rami.ForEach(t => t.OffsetOUT = val);
                    modifiche++;
                }

                // The blank LineType from Init shows empty text; otherwise the stored value is the
                // selected item's nome member.
                if (cb_tipolinea.Text != "")
                {
                    rami.ForEach(t => t.TipoLinea = (string)cb_tipolinea.SelectedValue);
                    modifiche++;
                }

                // When every field was blank, nothing is updated or redrawn.
                if (modifiche > 0)
                {
                    // The current CAD document is locked around the per-link updates and unlocked
                    // before the texts are redrawn for the edited links only.
                    CADFactoryMgd.CADFactory.GetGeneralUtils().LockCurDoc(true);

                    rami.ForEach(t => net.UpdateLink(t, ns, ndec, false));

                    CADFactoryMgd.CADFactory.GetGeneralUtils().LockCurDoc(false);

                    net.DisegnaTesti(ns, ndec, null, rami);
                }
                #endregion
            }
        }


        /// <summary>
        /// Fills the three combo boxes, each with a blank entry at index 0 that means no change.
        /// </summary>
        private void Init()
        {
            cb_tipo.Items.Add("");
            cb_tipo.Items.Add(diz.TrMsg("Tubazione"));
            cb_tipo.Items.Add(diz.TrMsg("Infrastruttura"));

            // A blank LineType is put ahead of the net manager's line types so the list can start
            // on "no change".
            List<LineType> ltList = new List<LineType>();
            ltList.Add(new LineType("", ""));
            ltList.AddRange(netman.Linetypes);

            cb_tipolinea.DataSource = ltList;
            cb_tipolinea.DisplayMember = "descrizione";
            cb_tipolinea.ValueMember = "nome";
            cb_tipolinea.DropDownWidth = 200;

            cb_tipolinea.SelectedIndex = 0;

            // Materials are loaded from the scenario folder and filtered to the category given by
            // GetCDRetiTecnologicheCategory; only their names are listed.
            Quatania.CDBIM_Materials.CDMaterialManager cdmat = new Quatania.CDBIM_Materials.CDMaterialManager(CDPaletteCommand.GetScenarioFolder());
            cdmat.LoadMaterials();

            List<string> eleMat = cdmat.Materials.Where(t => t.Category == cdmat.GetCDRetiTecnologicheCategory()).Select(u => u.Name).ToList();

            cb_material.Items.Add("");
            cb_material.Items.AddRange(eleMat.ToArray());
            cb_material.SelectedIndex = 0;

            // cb_tipo is left with no selection, so its text is empty like the blank entry; this
            // matches the state the type handler sets for index 0.
            l_desc.Text = "-";
            tb_desc.Enabled = false;
        }

        /// <summary>
        /// Returns 1 when the offset fits at every link and 0 at the first that fails. For each
        /// link, the height of the start junction (isIN) or the end junction, minus offset,
        /// diameter and twice the thickness, must stay above zero. A diameter or thickness of -1
        /// means the link's own value is used. A link missing either junction fails the check, and
        /// an empty list returns 1.
        /// </summary>
        private int ControllaOffset(double offset, double diametro, bool isIN, double thick)
        {
            CdJunction j1 = null;
            CdJunction j2 = null;

            // Targets are replaced per link only when the matching argument is the -1 marker;
            // otherwise the given value applies to all links.
            double targetDiameter = diametro;
            double targetThick = thick;

            foreach (CdLink ramo in rami)
            {
                if (diametro == -1)
                {
                    targetDiameter = ramo.Diameter;
                }

                if (thick == -1)
                {
                    targetThick = ramo.Thickness;
                }

                net.GetLinkJunctions(ramo, out j1, out j2);

                if (j1 != null && j2 != null)
                {
                    if (isIN)
                    {
                        if (j1.H - offset - targetDiameter - (2 * targetThick) <= 0)
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        if (j2.H - offset - targetDiameter - (2 * targetThick) <= 0)
                        {
                            return 0;
                        }
                    }
                }
                else
                {
                    return 0;
                }
            }

            return 1;
        }

        /// <summary>
        /// Same scheme as ControllaOffset, but each link must pass at both ends, with the start
        /// height reduced by offsetIN and the end height by offsetOUT. Example: start height 3,
        /// offsetIN 1, diameter 0.5, thickness 0.1 leaves 3 - 1 - 0.5 - 0.2 = 1.3, which passes,
        /// and the end junction is then tested the same way.
        /// </summary>
        private int ControllaDiametro(double diam, double offsetIN, double offsetOUT, double thick)
        {
            CdJunction j1 = null;
            CdJunction j2 = null;

            double targetOffIN = offsetIN;
            double targetOffOUT = offsetOUT;
            double targetThick = thick;

            foreach (CdLink ramo in rami)
            {
                if (offsetIN == -1)
                {
                    targetOffIN = ramo.OffsetIN;
                }

                if (offsetOUT == -1)
                {
                    targetOffOUT = ramo.OffsetOUT;
                }

                if(thick == -1)
                {
                    targetThick = ramo.Thickness;
                }

                net.GetLinkJunctions(ramo, out j1, out j2);

                if (j1 != null && j2 != null)
                {
                    if (j1.H - targetOffIN - diam - (2 * targetThick) <= 0)
                    {
                        return 0;
                    }

                    if (j2.H - targetOffOUT - diam - (2 * targetThick) <= 0)
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }

            return 1;
        }
    }
}
