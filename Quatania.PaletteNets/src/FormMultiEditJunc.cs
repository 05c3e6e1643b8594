/*
 * Applies one set of edits to a whole list of junctions of one net. The constructor fills the
 * combos through Init, then wires the handlers. The type combo enables the controls for one
 * junction kind, and the numeric boxes are checked as the user leaves them. When the dialog closes
 * with OK, each non-empty field is written to every junction in nodi, and the net then updates,
 * aligns and relabels them. minJuncH, set in Init, bounds the stretch check, and selectedFitting,
 * set by the picker, is read on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quatania.CADFactoryMgd;
using Quatania.CDBIM_Materials;


namespace Quatania.PaletteNets
{
    public partial class FormMultiEditJunc : Form
    {
        private TranslationManager diz;
        private List<CdJunction> nodi;
        private CdNet net;
        private CdNetManager netman;
        /// <summary>
        /// Smallest H among the selected junctions. The stretch check rejects any offset that would
        /// bring this junction to zero height or below.
        /// </summary>
        private double minJuncH;
        /// <summary>
        /// Empty until the fitting picker returns OK. Empty means the fitting type is left
        /// unchanged on close.
        /// </summary>
        private string selectedFitting = "";
        private ToolTip tt = new ToolTip();
        
        public FormMultiEditJunc(TranslationManager _diz, List<CdJunction> _nodi, CdNet _net, CdNetManager _netman)
        {
            InitializeComponent();
            diz = _diz;
            nodi = _nodi;
            net = _net;
            netman = _netman;
            BackColor = CDPaletteCommand.BgColor3;
            gb_caratteristiche.ForeColor = CDPaletteCommand.FgColor;
            gb_forma.ForeColor = CDPaletteCommand.FgColor;
            gb_spessori.ForeColor = CDPaletteCommand.FgColor;
            gb_spostamenti.ForeColor = CDPaletteCommand.FgColor;
            b_ok.BackColor = b_cancel.BackColor = CDPaletteCommand.BtColor;
            TranslateForm.Translate(
                Controls,
                diz
            );

            // Must follow InitializeComponent and the field assignments, since Init reads diz,
            // nodi, net and netman. The handlers are attached only afterwards, so the
            // SelectedIndex assignments inside Init don't fire them.
            Init();

            FormClosing += FormMultiEditJunc_FormClosing;
            tb_updown.Validating += Tb_Validating;
            tb_stretch.Validating += Tb_Validating;
            tb_dimx.Validating += Tb_Validating;
            tb_dimy.Validating += Tb_Validating;
            tb_wall.Validating += Tb_Validating;
            tb_base.Validating += Tb_Validating;
            cb_blocco.SelectedIndexChanged += Cb_blocco_SelectedIndexChanged;
            cb_shape.SelectedIndexChanged += Cb_shape_SelectedIndexChanged;
            cb_tipo.SelectedIndexChanged += Cb_tipo_SelectedIndexChanged;
            b_fittingType.Click += b_fittingType_Click;
            
        }

        private void b_fittingType_Click(object sender, EventArgs e)
        {
            // The button's Location is relative to its group box, hence the conversion through
            // gb_caratteristiche. Adding the width opens the picker just to the right of the
            // button.
            Point loc = gb_caratteristiche.PointToScreen(b_fittingType.Location);
            loc.X += b_fittingType.Width;
            // Passes the current selectedFitting, so a reopened picker receives the previous
            // choice.
            FormFitting _form = new FormFitting(diz, netman.NetFittings[net.Tipo], false, selectedFitting);
            _form.Location = loc;
            if (_form.ShowDialog() == DialogResult.OK)
            {
                selectedFitting = _form.SelectedPath;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            _form.Dispose();
        }

        private void Cb_tipo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 enables the offset, shape and thickness groups and disables the fitting
            // picker; any other index does the reverse. The close handler uses the same index
            // test, so fields of the other kind are ignored even if they hold text.
            if(cb_tipo.SelectedIndex == 0)
            {
                gb_spessori.Enabled = gb_forma.Enabled = gb_spostamenti.Enabled = true;
                l_fittingType.Enabled = b_fittingType.Enabled = false;
            }
            else
            {
                gb_spessori.Enabled = gb_forma.Enabled = gb_spostamenti.Enabled = false;
                l_fittingType.Enabled = b_fittingType.Enabled = true;
            }
        }

        private void Cb_shape_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the blank entry and disables both dimensions. Index 1 (rectangular)
            // enables X and Y. Index 2 (circular) enables only X, relabelled as the diameter.
            if (cb_shape.SelectedIndex == 0)
            {
                l_dimx.Text = "-";
                l_dimy.Text = "-";
                l_dimx.Enabled = false;
                tb_dimx.Enabled = false;
                l_dimy.Enabled = false;
                tb_dimy.Enabled = false;
            }
            else if(cb_shape.SelectedIndex == 1)
            {
                l_dimx.Text = diz.TrMsg("Dim X [m]");
                l_dimy.Text = diz.TrMsg("Dim Y [m]");
                l_dimx.Enabled = true;
                tb_dimx.Enabled = true;
                l_dimy.Enabled = true;
                tb_dimy.Enabled = true;
            }
            else
            {
                l_dimx.Text = diz.TrMsg("Diametro [m]");
                l_dimy.Text = "-";
                l_dimx.Enabled = true;
                tb_dimx.Enabled = true;
                l_dimy.Enabled = false;
                tb_dimy.Enabled = false;
            }
        }

        private void Cb_blocco_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A catalogue block forces the shape combo to the block's shape, which re-runs
            // Cb_shape_SelectedIndexChanged. A blank block resets the shape to blank, and a block
            // missing from the catalogue leaves the shape as it is.
            if (cb_blocco.Text !="")
            {
                CdJunction nodo = netman.GetCatalogueJunction(net.Tipo, cb_blocco.Text);
                if(nodo != null)
                {
                    if(nodo.Shape == CdJunction.JUNCTION_SHAPE.RECTANGOLARE)
                    {
                        cb_shape.SelectedIndex = 1;
                    }
                    else
                    {
                        cb_shape.SelectedIndex = 2;
                    }
                }
            }
            else
            {
                cb_shape.SelectedIndex = 0;
            }
        }

        private void Tb_Validating(object sender, CancelEventArgs e)
        {
            // Empty text always passes, meaning "leave unchanged". tb_updown accepts any number,
            // including negatives. tb_stretch needs minJuncH + value > 0: with minJuncH 1.5, -1.5
            // gives 0 and is rejected, while -1.2 passes. All other numeric boxes need a value
            // strictly above zero.
            double d_val = 0;
            // The tooltip is reconfigured on every call but shown only by the stretch branch.
            tt.AutoPopDelay = 3000;
            tt.InitialDelay = 500;
            tt.IsBalloon = false;
            tt.ToolTipTitle = diz.TrMsg("Attenzione");
            tt.ToolTipIcon = ToolTipIcon.Warning;
            if (sender == tb_updown && tb_updown.Text != "")
            {
                if (!double.TryParse(tb_updown.Text, out d_val))
                {
                    // Cancelling keeps focus in the box until its text is valid.
                    e.Cancel = true;
                }
            }
            else if (sender == tb_stretch && tb_stretch.Text != "")
            {
                if (!double.TryParse(tb_stretch.Text, out d_val))
                {
                    e.Cancel = true;
                }
                else if (minJuncH + d_val <= 0)
                {
                    tt.Show(diz.TrMsg("Il valore non è compatibile con la minima altezza dei nodi selezionati!"), tb_stretch, 3000);
                    e.Cancel = true;
                }
            }
            else if(sender is TextBox && sender != tb_desc)
            {
                TextBox tb = sender as TextBox;
                if(tb.Text != "")
                {
                    if(!double.TryParse(tb.Text, out d_val))
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        if(d_val <= 0)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        private void FormMultiEditJunc_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only OK writes anything; Cancel leaves the junctions untouched.
            if (DialogResult == DialogResult.OK)
            {
                // Becomes true only when the block changes, and is passed to UpdateJunction.
                bool redraw = false;
                // Counts applied fields; if it stays 0, the update and redraw are skipped
                // entirely.
                int i = 0;
                var juncTipo = cb_tipo.SelectedIndex;
                var ns = netman.NetworksSettings[net.Tipo];
                int ndec = netman.Settings.NumDec;
                if (tb_updown.Text != "" && juncTipo == 0)
                {
                    var val = Convert.ToDouble(tb_updown.Text);
                    // Qt and H are shifted by the entered amount, while every other field is
                    // overwritten with an absolute value.
                    nodi.ForEach(t => t.Qt += val);
                    i = i + 1;
                }
                if (tb_stretch.Text != "" && juncTipo == 0)
                {
                    var val = Convert.ToDouble(tb_stretch.Text);
                    nodi.ForEach(t => t.H += val);
                    i = i + 1;
                }
                // Block, material and description apply to both junction kinds.
                if (cb_blocco.Text != "")
                {
                    redraw = true;
                    nodi.ForEach(t => t.Blocco = cb_blocco.Text);
                    i = i + 1;
                }
                if (cb_material.Text != "")
                {
                    nodi.ForEach(t => t.Material = cb_material.Text);
                    i = i + 1;
                }
                if (tb_desc.Text != "")
                {
                    nodi.ForEach(t => t.Descrizione = tb_desc.Text);
                    i = i + 1;
                }
                if (selectedFitting != "" && juncTipo == 1)
                {
                    nodi.ForEach(t => t.FittingType = selectedFitting);
                    i = i + 1;
                }
                // Non-empty text means index 1 or 2; index 1 maps to rectangular and anything else
                // to circular.
                if (cb_shape.Text != "" && juncTipo == 0)
                {
                    nodi.ForEach(t => t.Shape = cb_shape.SelectedIndex == 1 ? CdJunction.JUNCTION_SHAPE.RECTANGOLARE : CdJunction.JUNCTION_SHAPE.CIRCOLARE);
                    i = i + 1;
                }
                if (tb_dimx.Text != "" && juncTipo == 0)
                {
                    var val = Convert.ToDouble(tb_dimx.Text);
                    nodi.ForEach(t => t.DimX = val);
                    i = i + 1;
                }
                if (tb_dimy.Text != "" && juncTipo == 0)
                {
                    var val = Convert.ToDouble(tb_dimy.Text);
                    nodi.ForEach(t => t.DimY = val);
                    i = i + 1;
                }
                if (tb_wall.Text != "" && juncTipo == 0)
                {
                    var val = Convert.ToDouble(tb_wall.Text);
                    nodi.ForEach(t => t.WallThick = val);
                    i = i + 1;
                }
                if (tb_base.Text != "" && juncTipo == 0)
                {
                    var val = Convert.ToDouble(tb_base.Text);
                    nodi.ForEach(t => t.BaseThick = val);
                    i = i + 1;
                }
                if (i > 0)
                {
                    // The current document is locked only around the per-junction updates and
                    // released before aligning and drawing labels.
                    CADFactory.GetGeneralUtils().LockCurDoc(true);
                    nodi.ForEach(t => net.UpdateJunction(t, redraw, ns, ndec, true, false));
                    CADFactory.GetGeneralUtils().LockCurDoc(false);
                    // Alignment and label drawing run once for the whole list, after every
                    // junction is updated.
                    net.AllineaNodi(false, nodi);
                    net.DisegnaTesti(ns, ndec, nodi, null);
                }
            }
        }

        private void Init()
        {
            cb_tipo.Items.Add(diz.TrMsg("Pozzetto"));
            cb_tipo.Items.Add(diz.TrMsg("Raccordo"));
            cb_tipo.SelectedIndex = 0;
            l_fittingType.Enabled = b_fittingType.Enabled = false;
            // Lists the blocks of this net type, or none if the type has no entry. Only the file
            // name without extension is shown, and that shorter name is what
            // Cb_blocco_SelectedIndexChanged looks up and what close writes to Blocco.
            List<string> bg = netman.NetJunctions.ContainsKey(net.Tipo) ? netman.NetJunctions[net.Tipo].Select(t => t.Blocco).ToList() : new List<string>();
            // The leading empty entry in each combo stands for "no change".
            cb_blocco.Items.Add("");
            bg.ForEach(t => cb_blocco.Items.Add(System.IO.Path.GetFileNameWithoutExtension(t)));
            cb_blocco.SelectedIndex = 0;
            //Materiali
            CDMaterialManager cdmat = new CDMaterialManager(CDPaletteCommand.GetScenarioFolder());
            cdmat.LoadMaterials();
            // Only materials in the category returned by GetCDRetiTecnologicheCategory are
            // offered.
            List<string> matnames = cdmat.Materials.Where(t => t.Category == cdmat.GetCDRetiTecnologicheCategory()).Select(u => u.Name).ToList();
            cb_material.Items.Add("");
            cb_material.Items.AddRange(matnames.ToArray());
            cb_material.SelectedIndex = 0;
            cb_shape.Items.Add("");
            cb_shape.Items.Add(diz.TrMsg("Rettangolare"));
            cb_shape.Items.Add(diz.TrMsg("Circolare"));
            cb_shape.SelectedIndex = 0;
            // Enumerable.Min throws on an empty sequence, so nodi must hold at least one junction.
            minJuncH = nodi.Min(t => t.H);
            // Repeats the index-0 branch of Cb_shape_SelectedIndexChanged, because that handler is
            // not attached yet.
            l_dimx.Text = "-";
            l_dimy.Text = "-";
            l_dimx.Enabled = false;
            tb_dimx.Enabled = false;
            l_dimy.Enabled = false;
            tb_dimy.Enabled = false;
            
        }
    }
}
