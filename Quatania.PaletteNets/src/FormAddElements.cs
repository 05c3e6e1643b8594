/*
 * Shows a dialog that edits two network nodes and the branch between them, either to add new
 * elements or to edit one that exists. The constructor wires the handlers and then calls Init,
 * which picks a layout from which nodes are already drawn and from the edit flag, fills the fields
 * and takes a snapshot of the node state. The type and block combos write into the caller's node
 * objects while the dialog is open. On OK, FormClosing copies the fields back through SetData and
 * asks the net to add or update the elements. On cancel, it restores the snapshot.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    public partial class FormAddElements : Form
    {
        /// <summary>
        /// Every number is formatted and parsed with this culture, whatever the system locale, so
        /// "." is always the decimal separator and "," the group separator.
        /// </summary>
        CultureInfo ci = new CultureInfo("en-US");
        /// <summary>
        /// Filled in Init as "N" plus the configured decimal count, and used for every number shown
        /// in a text box.
        /// </summary>
        string decMask = "";
        TranslationManager diz;
        CdNetManager netman;
        CdNet net;
        /// <summary>
        /// These are the caller's own objects: the combo handlers and SetData change them in place,
        /// and nothing is copied back at the end.
        /// </summary>
        CdJunction IN;
        CdJunction OUT;
        CdLink LINK;
        ToolTip tt = new ToolTip();

        /// <summary>
        /// Set by the constructor's last argument. False means add: OK calls AddElement. True means
        /// edit: OK updates either IN (when it is already drawn) or LINK.
        /// </summary>
        bool isEdit;
        Color bg = CDPaletteCommand.BgColor3;
        Color fg = Color.Black;

        NetSettings ns;
        /// <summary>
        /// Set only in the add-a-single-node layout, and passed on to AddElement.
        /// </summary>
        bool NodeAdding;

        /// <summary>
        /// Catalogue entry whose properties SetData copies onto the node. Null means no copy, and a
        /// successful property dialog sets it to null.
        /// </summary>
        CdJunction IN_default;
        CdJunction OUT_default;

        /// <summary>
        /// IN's block name when an existing node is edited, or when a lone node is added. On close
        /// in edit mode, a block name that differs from it makes UpdateJunction receive true.
        /// </summary>
        string prevBlock = "";

        /// <summary>
        /// Snapshot of the type and properties taken at the end of Init. The cancel path copies it
        /// back.
        /// </summary>
        int startINtipo;
        int startOUTtipo;
        CdJunction startIN = new CdJunction();
        CdJunction startOUT = new CdJunction();

        /// <summary>
        /// The handlers are hooked before Init on purpose, so the combo assignments Init makes run
        /// cb_tipo_SelectedIndexChanged and update IN and OUT.
        /// </summary>
        public FormAddElements(TranslationManager _diz, CdNet _net, CdNetManager _netman, CdJunction _IN, CdJunction _OUT, CdLink _LINK, bool _isEdit = false)
        {
            InitializeComponent();

            diz = _diz;
            net = _net;
            netman = _netman;
            IN = _IN;
            OUT = _OUT;
            LINK = _LINK;
            isEdit = _isEdit;

            b_ok.BackColor = b_cancel.BackColor = CDPaletteCommand.BtColor;

            this.FormClosing += FormAddElements_FormClosing;

            // Every editable text box is validated; tb_lung is not hooked because Init makes it
            // read-only.
            tb_H_IN.Validating += TextBoxValidating;
            tb_H_OUT.Validating += TextBoxValidating;
            tb_nome_IN.Validating += TextBoxValidating;
            tb_nome_OUT.Validating += TextBoxValidating;
            tb_offset_IN.Validating += TextBoxValidating;
            tb_offset_OUT.Validating += TextBoxValidating;
            tb_Q_IN.Validating += TextBoxValidating;
            tb_Q_OUT.Validating += TextBoxValidating;

            b_prop_IN.Click += B_prop_IN_Click;
            b_prop_OUT.Click += B_prop_OUT_Click;
            b_prop_LINK.Click += B_prop_LINK_Click;

            // One handler serves all four combos and tells them apart by the sender.
            cb_tipoIN.SelectedIndexChanged += cb_tipo_SelectedIndexChanged;
            cb_tipoOUT.SelectedIndexChanged += cb_tipo_SelectedIndexChanged;
            cb_blocco_IN.SelectedIndexChanged += cb_tipo_SelectedIndexChanged;
            cb_blocco_OUT.SelectedIndexChanged += cb_tipo_SelectedIndexChanged;

            Init();

            // Recolouring runs after Init, so it also reaches the controls Init has changed.
            foreach (Control c in this.Controls)
            {
                setControl(c);
            }

            TranslateForm.Translate(this.Controls, diz);
        }

        /// <summary>
        /// A type index of 0 means Pozzetto (manhole) and 1 means Raccordo (fitting). A block
        /// change loads that block's catalogue entry into the node and, when it can, moves the type
        /// combo to match.
        /// </summary>
        private void cb_tipo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender == cb_tipoIN)
            {
                // A manhole keeps the offset of its end of the branch editable. A fitting disables
                // that offset box.
                if (cb_tipoIN.SelectedIndex == 0)
                {
                    tb_offset_IN.Enabled = true;
                    IN.Tipo = CdJunction.JUNCTION_TYPE.MANHOLE;
                }
                else
                {
                    if (netman.NetFittings.ContainsKey(net.Tipo))
                    {
                        tb_offset_IN.Enabled = false;
                        IN.Tipo = CdJunction.JUNCTION_TYPE.FITTING;
                    }
                    else
                    {
                        // Fitting is refused when the net type has no fitting definitions. Setting
                        // the index back to 0 runs this handler again, which marks the node
                        // MANHOLE and turns the offset box back on before the message appears.
                        cb_tipoIN.SelectedIndex = 0;
                        MessageBox.Show(diz.TrMsg("La rete non contiene nessuna definizione di raccordi!"), "CIVIL Design");
                    }
                }
            }
            else if (sender == cb_tipoOUT)
            {
                if (cb_tipoOUT.SelectedIndex == 0)
                {
                    tb_offset_OUT.Enabled = true;
                    OUT.Tipo = CdJunction.JUNCTION_TYPE.MANHOLE;
                }
                else
                {
                    if (netman.NetFittings.ContainsKey(net.Tipo))
                    {
                        tb_offset_OUT.Enabled = false;
                        OUT.Tipo = CdJunction.JUNCTION_TYPE.FITTING;
                    }
                    else
                    {
                        cb_tipoOUT.SelectedIndex = 0;
                        MessageBox.Show(diz.TrMsg("La rete non contiene nessuna definizione di raccordi!"), "CIVIL Design");
                    }
                }
            }
            else if (sender == cb_blocco_IN)
            {
                // Takes the first definition whose block path ends with "<name>.dwg", in any case.
                // When none matches, IN is left unchanged.
                CdJunction junc_ref = netman.GetCatalogueJunction(net.Tipo, cb_blocco_IN.Text);

                if (junc_ref != null)
                {
                    // During Init the type items are added only after the block combos are filled,
                    // so an early block change copies properties without touching the type.
                    if (cb_tipoIN.Items.Count == 2)
                    {
                        cb_tipoIN.SelectedIndex = (junc_ref.Tipo == CdJunction.JUNCTION_TYPE.MANHOLE) ? 0 : 1;
                    }
                }

                if (junc_ref != null)
                {
                    IN.CopyProperties(junc_ref);
                    IN_default = junc_ref;
                }
            }
            else if (sender == cb_blocco_OUT && cb_tipoOUT.Items.Count == 2)
            {
                CdJunction junc_ref = netman.GetCatalogueJunction(net.Tipo, cb_blocco_OUT.Text);

                if (junc_ref != null)
                {
                    cb_tipoOUT.SelectedIndex = (junc_ref.Tipo == CdJunction.JUNCTION_TYPE.MANHOLE) ? 0 : 1;
                }

                if (junc_ref != null)
                {
                    OUT.CopyProperties(junc_ref);
                    OUT_default = junc_ref;
                }
            }
        }

        /// <summary>
        /// The branch property dialog edits LINK, and its result is not checked.
        /// </summary>
        private void B_prop_LINK_Click(object sender, EventArgs e)
        {
            FormElementProperties f = new FormElementProperties(diz, null, LINK, netman, net.Tipo, false);
            // The property dialog is placed by adding the button's width to the point returned by
            // PointToScreen(button.Location).
            Point p = this.PointToScreen((sender as Button).Location);
            p.X += (sender as Button).Width;
            f.Location = p;
            f.ShowDialog();
            f.Dispose();
        }

        private void B_prop_IN_Click(object sender, EventArgs e)
        {
            FormElementProperties f = new FormElementProperties(diz, IN, null, netman, net.Tipo, false);
            Point p = this.PointToScreen((sender as Button).Location);
            p.X += (sender as Button).Width;
            f.Location = p;
            // After a successful edit the catalogue defaults are dropped, so SetData does not
            // overwrite the properties the user just set.
            if (f.ShowDialog() == DialogResult.OK)
            {
                IN_default = null;
            }
            f.Dispose();
        }

        private void B_prop_OUT_Click(object sender, EventArgs e)
        {
            FormElementProperties f = new FormElementProperties(diz, OUT, null, netman, net.Tipo, false);
            Point p = this.PointToScreen((sender as Button).Location);
            p.X += (sender as Button).Width;
            f.Location = p;
            if (f.ShowDialog() == DialogResult.OK)
            {
                OUT_default = null;
            }
            f.Dispose();
        }

        /// <summary>
        /// Walks the whole control tree and gives every control the palette background and black
        /// text; combo boxes are also made flat.
        /// </summary>
        private void setControl(Control c)
        {
            c.BackColor = bg;
            c.ForeColor = fg;
            if (c is ComboBox)
            {
                (c as ComboBox).FlatStyle = FlatStyle.Flat;
            }
            foreach (Control sc in c.Controls)
            {
                setControl(sc);
            }
        }

        /// <summary>
        /// Holds focus on a box, with a two-second tooltip, until its value is accepted. risp
        /// starts at 1 (accepted), and only the name check can change it.
        /// </summary>
        private void TextBoxValidating(object sender, CancelEventArgs e)
        {
            TextBox tb = sender as TextBox;
            int risp = 1;
            if (tb == tb_nome_IN || tb == tb_nome_OUT)
            {
                // The name of a node that is already drawn is accepted without asking the net.
                if (tb == tb_nome_IN && IN.BlkID != null)
                {
                    risp = 1;
                }
                else if (tb == tb_nome_OUT && OUT.BlkID != null)
                {
                    risp = 1;
                }
                else
                {
                    // ControllaNomeNodo returns 0 for a missing name and -1 for one already in
                    // use. The messages below are chosen by those codes.
                    risp = net.ControllaNomeNodo(tb.Text);
                    // In edit mode, a name equal to IN.Nome is accepted even when typed in the OUT
                    // box.
                    if (isEdit)
                    {
                        if (tb.Text == IN.Nome)
                        {
                            risp = 1;
                        }
                    }
                }
            }
            else
            {
                double val = 0;
                // Float together with AllowThousands accepts "1,250.5" (1250.5) and "1.5e2" (150),
                // as well as the group separators the N mask adds. Any negative value is rejected,
                // while 0 is allowed.
                if (!double.TryParse(tb.Text, NumberStyles.Float | NumberStyles.AllowThousands, ci, out val) || (val < 0))
                {
                    tt.Show(diz.TrMsg("Valore non valido!"), tb, 2000);
                    e.Cancel = true;
                }
            }
            if (risp == 0)
            {
                tt.Show(diz.TrMsg("Inserire un nome!"), tb, 2000);
                e.Cancel = true;
            }
            else if (risp == -1)
            {
                tt.Show(diz.TrMsg("Nome già esistente!\nInserire un'altro nome."), tb, 2000);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Only an OK result writes data. In edit mode, e.Cancel keeps the dialog open when the
        /// edited node has no block.
        /// </summary>
        private void FormAddElements_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                SetData();
                if (!isEdit)
                {
                    // A zero return from AddElement only shows a warning; the dialog closes
                    // anyway.
                    if (net.AddElement(IN, OUT, LINK, ns, NodeAdding, netman.Settings.NumDec) == 0)
                    {
                        MessageBox.Show(diz.TrMsg("Problemi durante il disegno degli elementi!"), "CIVIL Design", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    if (IN.BlkID != null)
                    {
                        // SetData has already run at this point, so IN.Blocco holds the block
                        // combo's current text.
                        if (IN.Blocco == "")
                        {
                            MessageBox.Show(diz.TrMsg("Blocco non definito!"), "CIVIL Design");
                            e.Cancel = true;
                        }
                        else
                        {
                            // UpdateJunction receives true only when the block differs from the
                            // one captured in Init.
                            if (prevBlock == IN.Blocco)
                            {
                                net.UpdateJunction(IN, false, ns, netman.Settings.NumDec, false, false);
                            }
                            else
                            {
                                net.UpdateJunction(IN, true, ns, netman.Settings.NumDec, false, false);
                            }
                        }
                    }
                    else
                    {
                        // When IN is not drawn in edit mode, the branch is what is being edited.
                        net.UpdateLink(LINK, ns, netman.Settings.NumDec, false);
                    }
                }
            }
            else
            {
                // The type and block combos write IN and OUT while the dialog is open, so a
                // cancelled dialog must put their type and block properties back.
                IN.Tipo = (CdJunction.JUNCTION_TYPE)startINtipo;
                OUT.Tipo = (CdJunction.JUNCTION_TYPE)startOUTtipo;
                IN.CopyProperties(startIN);
                OUT.CopyProperties(startOUT);
            }
        }

        /// <summary>
        /// Chooses the layout and fills every field. The combo assignments made here fire the
        /// handlers, so this order matters: block lists, then type items, then the handler calls,
        /// then the defaults and the snapshot.
        /// </summary>
        private void Init()
        {
            tt.AutoPopDelay = 3000;
            tt.InitialDelay = 500;
            tt.IsBalloon = false;

            // The settings of the net's type supply the defaults for block, line type and node
            // prefix.
            this.ns = netman.NetworksSettings[net.Tipo];

            // With NumDec 2, for example, 1234.5 is shown as "1,234.50".
            decMask = "N" + netman.Settings.NumDec.ToString();

            sc_down.SplitterDistance = 135;

            if (!isEdit)
            {                
                // Both nodes already exist, so only the branch between them is added: both node
                // groups are locked and focus starts on the IN offset.
                if (IN.BlkID != null && OUT.BlkID != null)
                {
                    foreach (Control c in gb_IN.Controls)
                    {
                        if (c is TextBox)
                        {
                            (c as TextBox).ReadOnly = true;
                        }
                        else if (c is ComboBox || c is Button)
                        {
                            c.Enabled = false;
                        }
                    }
                    foreach (Control c in gb_OUT.Controls)
                    {
                        if (c is TextBox)
                        {
                            (c as TextBox).ReadOnly = true;
                        }
                        else if (c is ComboBox || c is Button)
                        {
                            c.Enabled = false;
                        }
                    }
                    this.ActiveControl = tb_offset_IN;
                }
                else if (IN.BlkID == null && OUT.BlkID != null)
                {
                    // Only IN is new, so the existing OUT node is locked.
                    foreach (Control c in gb_OUT.Controls)
                    {
                        if (c is TextBox)
                        {
                            (c as TextBox).ReadOnly = true;
                        }
                        else if (c is ComboBox || c is Button)
                        {
                            c.Enabled = false;
                        }
                    }
                    this.ActiveControl = tb_nome_IN;
                }
                else if (IN.BlkID != null && OUT.BlkID == null)
                {
                    foreach (Control c in gb_IN.Controls)
                    {
                        if (c is TextBox)
                        {
                            (c as TextBox).ReadOnly = true;
                        }
                        else if (c is ComboBox || c is Button)
                        {
                            c.Enabled = false;
                        }
                    }
                    this.ActiveControl = tb_nome_OUT;
                }
                else if (LINK == null)
                {
                    // Neither node exists and no branch was given: only one node is added. An
                    // empty CdLink stands in for the branch so the code that follows and
                    // AddElement still have a LINK, while the branch and OUT panels are hidden.
                    NodeAdding = true;
                    LINK = new CdLink();
                    this.Height = 200;
                    this.Width = 200;
                    sc_down.Panel1Collapsed = true;
                    sc_junc.Panel2Collapsed = true;

                    prevBlock = IN.Blocco;

                    gb_IN.Text = diz.TrMsg("Nuovo NODO");
                }
            }
            else
            {
                // Editing a drawn node uses the same compact single-node layout.
                if(IN.BlkID != null)
                {
                    this.Height = 200;
                    this.Width = 200;
                    sc_down.Panel1Collapsed = true;
                    sc_junc.Panel2Collapsed = true;

                    prevBlock = IN.Blocco;
                }
                else
                {
                    // Editing a branch hides the whole node section and shrinks the form to the
                    // branch group and the buttons.
                    sc_down.SplitterDistance = 135;
                    sc_up.Panel1Collapsed = true;
                    sc_up.Panel1MinSize = 25;
                    this.Height = 165;
                }
                
            }

            tb_nome_IN.Text = IN.Nome;
            tb_nome_OUT.Text = OUT.Nome;

            // TipoQuota 0 shows and edits the top elevation Qt. Any other value shows the bottom
            // elevation Qf, which SetData turns back into Qt by adding H.
            if (netman.Settings.TipoQuota == 0)
            {
                l_Q_IN.Text = "Qt [m]";
                l_Q_OUT.Text = "Qt [m]";
                tt.SetToolTip(l_Q_IN, diz.TrMsg("Quota testa nodo"));
                tt.SetToolTip(l_Q_OUT, diz.TrMsg("Quota testa nodo"));
                tb_Q_IN.Text = IN.Qt.ToString(decMask, ci);
                tb_Q_OUT.Text = OUT.Qt.ToString(decMask, ci);
            }
            else
            {
                l_Q_IN.Text = "Qf [m]";
                l_Q_OUT.Text = "Qf [m]";
                tt.SetToolTip(l_Q_IN, diz.TrMsg("Quota fondo nodo"));
                tt.SetToolTip(l_Q_OUT, diz.TrMsg("Quota fondo nodo"));
                tb_Q_IN.Text = IN.Qf.ToString(decMask, ci);
                tb_Q_OUT.Text = OUT.Qf.ToString(decMask, ci);
            }
            tb_H_IN.Text = IN.H.ToString(decMask, ci);
            tb_H_OUT.Text = OUT.H.ToString(decMask, ci);

            if (netman.NetJunctions.ContainsKey(net.Tipo))
            {
                // Lists each catalogue block by file name without extension; a path ending in
                // "\X.dwg" becomes "X". Duplicate names are listed more than once.
                netman.NetJunctions[net.Tipo].Select(t => t.Blocco).ToList().ForEach((t) =>
                {
                    string blkname = Path.GetFileNameWithoutExtension(t);
                    cb_blocco_IN.Items.Add(blkname);
                    cb_blocco_OUT.Items.Add(blkname);
                });
                // In add mode the settings' default block is chosen, if the catalogue lists it.
                // This fires the IN handler, which copies that entry into IN.
                if (cb_blocco_IN.Items.Contains(ns.DefaultBlocco) && !isEdit)
                {
                    cb_blocco_IN.Text = ns.DefaultBlocco;
                    cb_blocco_OUT.Text = ns.DefaultBlocco;
                }
                else
                {
                    // Each combo shows its node's own block. The IN handler is off meanwhile, so an
                    // edited node keeps its own properties instead of the catalogue's (in add mode
                    // they are applied below all the same); the OUT one does nothing before the
                    // type items exist.
                    cb_blocco_IN.SelectedIndexChanged -= cb_tipo_SelectedIndexChanged;
                    cb_blocco_IN.Text = IN.Blocco;
                    cb_blocco_IN.SelectedIndexChanged += cb_tipo_SelectedIndexChanged;
                    cb_blocco_OUT.Text = OUT.Blocco;
                }
            }

            // The type items are added only after the block combos are filled, which is what lets
            // the handler's type checks wait until now.
            cb_tipoIN.Items.AddRange(new string[] { diz.TrMsg("Pozzetto"), diz.TrMsg("Raccordo") });
            cb_tipoOUT.Items.AddRange(new string[] { diz.TrMsg("Pozzetto"), diz.TrMsg("Raccordo") });

            if (!isEdit)
            {
                // Re-runs the block handler now that the type items exist, so the type combo
                // follows the chosen block's catalogue type.
                cb_tipo_SelectedIndexChanged(cb_blocco_IN, new EventArgs());
            }
            else
            {
                // In edit mode the type combo follows the node's stored type. Choosing index 1
                // still goes through the fitting-definition check in the handler.
                if (IN.Tipo == CdJunction.JUNCTION_TYPE.MANHOLE)
                {
                    cb_tipoIN.SelectedIndex = 0;
                }
                else
                {
                    cb_tipoIN.SelectedIndex = 1;
                    tb_offset_IN.Enabled = false;
                }
            }

            if (!isEdit)
            {
                cb_tipo_SelectedIndexChanged(cb_blocco_OUT, new EventArgs());
            }
            else
            {
                if (OUT.Tipo == CdJunction.JUNCTION_TYPE.MANHOLE)
                {
                    cb_tipoOUT.SelectedIndex = 0;
                }
                else
                {
                    cb_tipoOUT.SelectedIndex = 1;
                    tb_offset_OUT.Enabled = false;
                }
            }

            // The 2D length is computed from LINK and is read-only here.
            tb_lung.Text = LINK.Lung2D().ToString(decMask, ci);
            tb_lung.ReadOnly = true;
            tb_offset_IN.Text = LINK.OffsetIN.ToString(decMask, ci);
            tb_offset_OUT.Text = LINK.OffsetOUT.ToString(decMask, ci);

            // The combo shows each line type's "descrizione" and stores its "nome" as the value
            // that SetData writes to LINK.TipoLinea. If no line type matches the wanted name, the
            // selection made by the binding stays.
            cb_tipolinea.DataSource = netman.Linetypes;
            cb_tipolinea.DisplayMember = "descrizione";
            cb_tipolinea.ValueMember = "nome";
            string default_tipoLinea = ns.DefaultTipoLinea;
            if (isEdit)
            {
                default_tipoLinea = LINK.TipoLinea;
            }
            LineType lt = netman.Linetypes.FirstOrDefault(t => t.nome == default_tipoLinea);
            if (lt != null)
            {
                cb_tipolinea.SelectedItem = lt;
            }

            // Empty names get the prefix plus the next numbers after the current node count. With
            // 7 nodes and both names empty, IN gets prefix+8 and OUT prefix+9; if only OUT is
            // empty, it gets prefix+8.
            int count = net.Nodi.Count;

            if (tb_nome_IN.Text == "")
            {
                tb_nome_IN.Text = ns.NodePrefix + ++count;
            }
            if (tb_nome_OUT.Text == "")
            {
                tb_nome_OUT.Text = ns.NodePrefix + ++count;
            }

            string bloccoIN = cb_blocco_IN.Text;
            if (!isEdit)
            {
                // Block defaults looked up at open in add mode, and again when a block is chosen.
                // SetData copies them onto the node unless the property dialog cleared them.
                IN_default = netman.GetCatalogueJunction(net.Tipo, bloccoIN);
            }

            string bloccoOUT = cb_blocco_OUT.Text;
            if (!isEdit)
            {
                OUT_default = netman.GetCatalogueJunction(net.Tipo, bloccoOUT);
            }

            // Captured only at the end of Init, after the block lookup and type selection may
            // already have changed IN and OUT. Cancel restores this state, not the state passed to
            // the constructor.
            startINtipo = (int)IN.Tipo;
            startOUTtipo = (int)OUT.Tipo;
            startIN.CopyProperties(IN);
            startOUT.CopyProperties(OUT);
        }

        private void SetData()
        {
            IN.Nome = tb_nome_IN.Text;
            OUT.Nome = tb_nome_OUT.Text;
            IN.H = Convert.ToDouble(tb_H_IN.Text, ci);
            OUT.H = Convert.ToDouble(tb_H_OUT.Text, ci);
            // With Qf shown, Qt = Qf + H; for example Qf 100.00 with H 1.50 stores Qt 101.50.
            if (netman.Settings.TipoQuota == 0)
            {
                IN.Qt = Convert.ToDouble(tb_Q_IN.Text, ci);
                OUT.Qt = Convert.ToDouble(tb_Q_OUT.Text, ci);
            }
            else
            {
                IN.Qt = Convert.ToDouble(tb_Q_IN.Text, ci) + IN.H;
                OUT.Qt = Convert.ToDouble(tb_Q_OUT.Text, ci) + OUT.H;
            }
            IN.Blocco = cb_blocco_IN.Text;
            OUT.Blocco = cb_blocco_OUT.Text;
            // The combo item order is Pozzetto, Raccordo.
            IN.Tipo = (cb_tipoIN.SelectedIndex == 0) ? CdJunction.JUNCTION_TYPE.MANHOLE : CdJunction.JUNCTION_TYPE.FITTING;
            OUT.Tipo = (cb_tipoOUT.SelectedIndex == 0) ? CdJunction.JUNCTION_TYPE.MANHOLE : CdJunction.JUNCTION_TYPE.FITTING;
            LINK.OffsetIN = Convert.ToDouble(tb_offset_IN.Text, ci);
            LINK.OffsetOUT = Convert.ToDouble(tb_offset_OUT.Text, ci);
            LINK.TipoLinea = (string)cb_tipolinea.SelectedValue;

            // The catalogue defaults are applied last, so wherever CopyProperties overlaps the
            // fields set above, the catalogue values win.
            if(IN_default!=null)
            {
                IN.CopyProperties(IN_default);
            }

            if (OUT_default != null)
            {
                OUT.CopyProperties(OUT_default);
            }
        }
    }
}
