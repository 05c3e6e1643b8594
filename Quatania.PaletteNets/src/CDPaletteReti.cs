/*
 * Shows the networks stored in the current drawing inside a CAD palette and lets the user add,
 * edit, split, annotate, export and draw them in 3D. The upper tree has three levels: a root, the
 * network types, and the networks, each network node carrying its CdNet in Tag. The lower tree
 * lists that network's junctions and links, and a list shows the data of the selected element.
 * Toolbar and menu handlers take the CdNet from currentNode, call CdNet, CdNetManager or a dialog,
 * and then reload the lower tree. Document events keep the panel in step with the drawing: an
 * implied selection selects the matching network and element, an undo reloads every network, and
 * Update pushes deletions and moves of network entities back into the model or undoes edits it
 * refuses. InitForm must run before any handler, because it builds the fixed nodes the handlers
 * compare against.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.EditorInput;

using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDFoundationMix;

using Quatania.CDPalette;
using Quatania.ProjectManager;
using Quatania.GenericDatoMgd;

namespace Quatania.PaletteNets
{
    public class CDPaletteReti : UserControl, ICDPaletteSet, IUpdateObserverMgd
    {
        /// <summary>
        /// Document used for the implied selection, the read transaction and SendStringToExecute.
        /// _parent_DwgBecameCurrent replaces it with the newly active document.
        /// </summary>
        private Document dwg = null;
        /// <summary>
        /// Translation source. Every label, prompt and message shown by the panel passes through
        /// TrMsg.
        /// </summary>
        private TranslationManager diz = null;
        /// <summary>
        /// Hosting palette set, assigned through PaletteSet after construction. Close and the
        /// document-switch handler do nothing with it until then.
        /// </summary>
        private CDPaletteSet _parent;
        /// <summary>
        /// Single manager per palette, created in the constructor and refilled from the drawing by
        /// InitForm. It holds the networks (Reti), the per-type settings keyed by type name, the
        /// general settings and the linetype list.
        /// </summary>
        CdNetManager netMan;

        /// <summary>
        /// Out targets of AskForAddingLink and AskForAddingLinkFromPoly, passed straight on to
        /// FormAddElements. They keep the values of the last add until the next one overwrites
        /// them.
        /// </summary>
        CdJunction askIn;
        CdJunction askOut;
        CdLink askLink;

        /// <summary>
        /// Top node of tvNet, with key "root". Its children are type nodes and its grandchildren
        /// are network nodes.
        /// </summary>
        private TreeNode root;
        /// <summary>
        /// Node last selected in tvNet. TvNet_AfterSelect sets it, and so does
        /// Dwg_ImpliedSelectionChanged. Handlers that act on a network cast its Tag to CdNet, so
        /// they need a network node here.
        /// </summary>
        private TreeNode currentNode;
        /// <summary>
        /// Top node of tvJunkLink. ReloadTreeJuncLink sets its text to the network name, and
        /// selecting it collapses the data panel.
        /// </summary>
        private TreeNode rootNet;
        /// <summary>
        /// Group node whose children are the junctions of the shown network, keyed by name so that
        /// Nodes.Find can locate them.
        /// </summary>
        private TreeNode juncNode;
        /// <summary>
        /// Group node whose children are the links of the shown network, keyed by name like the
        /// junction nodes.
        /// </summary>
        private TreeNode linkNode;
        private bool isFull = true;
        /// <summary>
        /// Object of the last implied selection that matched a tree element. While it is non-null,
        /// Tsb_edit_Click edits the selected tree node without prompting. Each selection change
        /// resets it.
        /// </summary>
        private SelectedObject pickFirstObj = null;
        /// <summary>
        /// Quick-edit form currently open, if any. A new implied selection closes it before another
        /// can open.
        /// </summary>
        FormContext fc = null;
        /// <summary>
        /// Set by Close so that later document switches do not rebuild a palette that was removed.
        /// </summary>
        bool paletteRemoved;
        
        /// <summary>
        /// Map from entity id to a loaded ITracciato. LoadTracciati fills it, and LiberaTracciati
        /// frees each native pointer before clearing it.
        /// </summary>
        private Dictionary<IEntityIDMgd, ITracciato> tracciati = new Dictionary<IEntityIDMgd,ITracciato>();

        #region Componenti Form
        private System.ComponentModel.IContainer components;
        private SplitContainer sc_main;
        private SplitContainer sc_tree_up;
        private ToolStrip toolStripUp;
        private ToolStripLabel tsl_Title;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsb_exit;
        /// <summary>
        /// Upper tree: root, network types, networks.
        /// </summary>
        private TreeView tvNet;
        /// <summary>
        /// Holds the element toolbar and the element tree. TvNet_AfterSelect shows it only for
        /// network nodes.
        /// </summary>
        private SplitContainer scRete;
        /// <summary>
        /// Lower tree: rootNet with the junction and link groups beneath it.
        /// </summary>
        private TreeView tvJunkLink;
        /// <summary>
        /// Menu for type and network nodes. Its item order is fixed in InitializeComponent.
        /// </summary>
        private ContextMenuStrip cms_reti;
        private ToolStripMenuItem cms_addRete;
        private ToolStripMenuItem cms_deleteRete;
        private ImageList IL_tvNet;
        private ImageList IL_elem;
        /// <summary>
        /// Splits the element tree (Panel1) from the data group (Panel2). Panel2 is collapsed
        /// whenever a group node or rootNet is selected.
        /// </summary>
        private SplitContainer sc_tree_down;
        private ToolStripButton tsb_generalSettings;
        private GroupBox gb_data;
        /// <summary>
        /// Two-column list (label, value) cleared and refilled on each element selection.
        /// </summary>
        private ListView lv_data;
        /// <summary>
        /// Menu for the element tree. Its six item order is fixed in InitializeComponent.
        /// </summary>
        private ContextMenuStrip cms_net;
        private ToolStripMenuItem tsmi_zoom_nodo;
        private ToolStripMenuItem tsmi_zoom_ramo;
        private ColumnHeader dato;
        private ColumnHeader valore;
        private ToolStripMenuItem cms_On;
        private ToolStripMenuItem cms_Off;
        private ToolStripMenuItem tsmi_ruotaNodi;
        private ToolStripMenuItem cms_impostazioni_rete;
        private ToolStrip toolStripAddEdit;
        private ToolStripButton b_edit;
        private ToolStripButton b_addJunc;
        private ToolStripButton b_addLink;
        private ToolStripLabel tsl_topologia;
        private ToolStripDropDownButton tsb_tools;
        private ToolStripMenuItem tsmi_DisegnaTesti;
        private ToolStripMenuItem tsmi_excel;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem tsmi_CancellaTesti;
        private ToolStripMenuItem tsmi_ImpostaTesti;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem tsmi_resetRuotaNodi;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem tsmi_imposta3D;
        private ToolStripMenuItem tsmi_rete3D;
        private ToolStripMenuItem tsmi_cancella3D;
        private ToolStripMenuItem tsmi_multieditJunc;
        private ToolStripMenuItem tsmi_multieditLink;
        private ToolStripSplitButton tsb_other;
        private ToolStripMenuItem tsmi_RamoDaPoly;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem tsmi_DividiRamoPunto;
        private ToolStripMenuItem tsmi_DividiRamoVertici;
        private ToolStripMenuItem tsmi_DividiRamoPasso;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem tsmi_RicalcolaQt;
        #endregion

        /// <summary>
        /// Tooltip with the delays set in the constructor.
        /// </summary>
        ToolTip tp = new ToolTip();

        /// <summary>
        /// Numbers in the data list always use en-US formatting, with a '.' decimal point, whatever
        /// the system culture.
        /// </summary>
        CultureInfo ci = new CultureInfo("en-Us");

        #region CONSTRUCTORS
        /// <summary>
        /// Builds the controls, wires every handler, hooks the given document's events and fills
        /// both trees. _parent is still null when this returns, so the palette-set events are
        /// hooked later by the PaletteSet setter.
        /// </summary>
        public CDPaletteReti(TranslationManager _diz, Document _dwg, bool _isFull)
        {
            dwg = _dwg;
            diz = _diz;
            isFull = _isFull;

            // Controls must exist before any handler below is attached to them.
            InitializeComponent();

            // Created before InitForm, which reads the networks into it.
            netMan = new CdNetManager();

            // Delays in milliseconds: the tip appears after 500, stays 2000, and reappears after
            // 500 when moving between tools.
            tp.AutoPopDelay = 2000;
            tp.InitialDelay = 500;
            tp.ReshowDelay = 500;
            tp.ShowAlways = true;

            // Colours are read from CDPaletteCommand on every paint, so a change there shows on
            // the next repaint.
            Paint += new PaintEventHandler(CDPaletteReti_Paint);

            // Menu and toolbar items use Click, while both trees use AfterSelect for content and
            // MouseDown for their context menus.
            tsb_exit.Click += new EventHandler(Tsb_exit_Click);
            tsb_generalSettings.Click += new EventHandler(Tsb_generalSettings_Click);
            cms_addRete.Click += new EventHandler(Cms_addRete_Click);
            cms_deleteRete.Click += new EventHandler(Cms_deleteRete_Click);
            cms_On.Click += new EventHandler(Cms_On_Click);
            cms_Off.Click += new EventHandler(Cms_Off_Click);
            cms_impostazioni_rete.Click += new EventHandler(Cms_netSettings_Click);
            tvNet.MouseDown += new MouseEventHandler(TvNet_MouseDown);

            // This is the one place that moves currentNode on a normal tree click. Every network
            // handler depends on it.
            tvNet.AfterSelect += new TreeViewEventHandler(TvNet_AfterSelect);

            // The buttons are wired to MouseDown so the handlers get MouseEventArgs, which
            // PerformEdit relies on.
            b_addLink.MouseDown += new MouseEventHandler(Tsb_addLink_Click);
            b_addJunc.MouseDown += new MouseEventHandler(Tsb_addJunc_Click);
            b_edit.MouseDown += new MouseEventHandler(Tsb_edit_Click);

            // Fills the data list for the selected element.
            tvJunkLink.AfterSelect += new TreeViewEventHandler(TvJunkLink_AfterSelect);
            tvJunkLink.MouseDown += new MouseEventHandler(TvJunkLink_MouseDown);

            tsmi_zoom_nodo.Click += new EventHandler(Tsmi_zoom_nodo_Click);
            tsmi_zoom_ramo.Click += new EventHandler(Tsmi_zoom_ramo_Click);
            tsmi_ruotaNodi.Click += new EventHandler(Tsmi_ruotaNodi_Click);
            tsmi_resetRuotaNodi.Click += new EventHandler(Tsmi_resetRuotaNodi_Click);

            tsmi_DisegnaTesti.Click += new EventHandler(Tsmi_DisegnaTesti_Click);
            tsmi_CancellaTesti.Click += new EventHandler(Tsmi_CancellaTesti_Click);
            tsmi_ImpostaTesti.Click += new EventHandler(Tsmi_ImpostaTesti_Click);
            tsmi_excel.Click += new EventHandler(Tsmi_excel_Click);

            tsmi_rete3D.Click += new EventHandler(Tsmi_rete3D_Click);
            tsmi_cancella3D.Click += new EventHandler(Tsmi_cancella3D_Click);

            tsmi_multieditJunc.Click += new EventHandler(Tsmi_multieditJunc_Click);
            tsmi_multieditLink.Click += new EventHandler(Tsmi_multieditLink_Click);

            // The three split items share one handler and are told apart by sender.
            tsmi_DividiRamoPunto.Click += new EventHandler(Tsmi_DividiRamo_Click);
            tsmi_DividiRamoVertici.Click += new EventHandler(Tsmi_DividiRamo_Click);
            tsmi_DividiRamoPasso.Click += new EventHandler(Tsmi_DividiRamo_Click);
            tsmi_RamoDaPoly.Click += new EventHandler(Tsmi_RamoDaPoly_Click);
            tsmi_RicalcolaQt.Click += new EventHandler(Tsmi_RicalcolaQt_Click);

            

            tsmi_imposta3D.Click += new EventHandler(Tsmi_imposta3D_Click);

            // These handlers are attached to the document passed in, then follow the current one.
            dwg.ImpliedSelectionChanged += new EventHandler(Dwg_ImpliedSelectionChanged);
            dwg.CommandEnded += new CommandEventHandler(Dwg_CommandEnded);
            // Runs last, once netMan exists and the controls are wired, so the selections it makes
            // reach the handlers.
            InitForm();
        }

        /// <summary>
        /// Containers and toolbars get BgColor, toolbars and drop-downs white text, and the trees,
        /// data list and context menus BgColor3 with FgColor.
        /// </summary>
        private void CDPaletteReti_Paint(object sender, PaintEventArgs e)
        {
            BackColor = CDPaletteCommand.BgColor;
            scRete.BackColor = CDPaletteCommand.BgColor;
            sc_main.BackColor = CDPaletteCommand.BgColor;
            sc_tree_down.BackColor = CDPaletteCommand.BgColor;
            sc_tree_up.BackColor = CDPaletteCommand.BgColor;

            toolStripUp.BackColor = CDPaletteCommand.BgColor;
            toolStripUp.ForeColor = Color.White;
            toolStripAddEdit.BackColor = CDPaletteCommand.BgColor;
            toolStripAddEdit.ForeColor = Color.White;
            tsb_tools.DropDown.BackColor = CDPaletteCommand.BgColor;
            tsb_tools.DropDown.ForeColor = Color.White;
            tsb_other.DropDown.BackColor = CDPaletteCommand.BgColor;
            tsb_other.DropDown.ForeColor = Color.White;

            tvNet.BackColor = CDPaletteCommand.BgColor3;
            tvNet.ForeColor = CDPaletteCommand.FgColor;

            tvJunkLink.BackColor = CDPaletteCommand.BgColor3;
            tvJunkLink.ForeColor = CDPaletteCommand.FgColor;

            gb_data.ForeColor = Color.White;
            lv_data.BackColor = CDPaletteCommand.BgColor3;
            lv_data.ForeColor = CDPaletteCommand.FgColor;

            cms_net.BackColor = CDPaletteCommand.BgColor3;
            cms_net.ForeColor = CDPaletteCommand.FgColor;
            cms_reti.BackColor = CDPaletteCommand.BgColor3;
            cms_reti.ForeColor = CDPaletteCommand.FgColor;
        }

        /// <summary>
        /// Edits the 3D settings of the selected network's type. The NetSettings object from the
        /// dictionary is passed to the form and is the same object written on OK.
        /// </summary>
        private void Tsmi_imposta3D_Click(object sender, EventArgs e)
        {
            CdNet net = currentNode.Tag as CdNet;
            NetSettings ns = netMan.NetworksSettings[net.Tipo];
            FormImposta3D form = new FormImposta3D(diz, ns);
            Point loc = toolStripAddEdit.PointToScreen(toolStripAddEdit.Location);
            form.Location = loc;
            // Only OK writes the settings file for this net type.
            if (form.ShowDialog() == DialogResult.OK)
            {
                //Salva nel file xml le impostazioni sul tipo di rete
                ObjectSerializer.WriteXML(ns, netMan.GetNetworkSettingPath(net.Tipo));
            }
        }

        /// <summary>
        /// Recalculates the network's elevations through CalculateQtOn3DPoly, with the type
        /// settings and the general decimal count. The network is passed both as the target and as
        /// an argument.
        /// </summary>
        private void Tsmi_RicalcolaQt_Click(object sender, EventArgs e)
        {
            CdNet net = (CdNet)currentNode.Tag;
            if (net != null)
            {
                NetSettings ns = netMan.NetworksSettings[net.Tipo];
                
                // Worked position: with p.X = 10 and a palette 300 px wide, the pointer lands at x
                // = 410.
                Point p = tvJunkLink.PointToScreen(toolStripAddEdit.Location);
                // The pointer is moved 100 px beyond the palette's right edge, level with the
                // toolbar, before the interactive picking starts.
                Cursor.Position = new Point(p.X + Width + 100, p.Y);

                string err = "";
                int ret = 0;
                // A return of 0 is a failure, with err shown when it is not empty. A return of 1
                // is success. Other values are silent.
                if ((ret = net.CalculateQtOn3DPoly(diz, net, ns, netMan.Settings.NumDec, ref err)) == 0)
                {
                    if (err != "")
                        MessageBox.Show(err, "CIVIL Design", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (ret == 1)
                    MessageBox.Show(diz.TrMsg("Quote aggiornate!"), "CIVIL Design", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }

        /// <summary>
        /// Creates a link from a picked polyline. NumDivArchi from the general settings is passed
        /// to the prompt.
        /// </summary>
        private void Tsmi_RamoDaPoly_Click(object sender, EventArgs e)
        {
            // Refreshes netMan.Linetypes from the current drawing before the add form can show
            // them.
            LoadLineTypes();

            CdNet net = (CdNet)currentNode.Tag;
            if (net != null)
            {
                NetSettings ns = netMan.NetworksSettings[net.Tipo];
                
                Point p = tvJunkLink.PointToScreen(toolStripAddEdit.Location);
                Cursor.Position = new Point(p.X + Width + 100, p.Y);
                // Only a result of 1 opens the form. askIn, askOut and askLink are filled by the
                // call.
                if (net.AskForAddingLinkFromPoly(out askIn, out askOut, out askLink, diz, ns, netMan.Settings.NumDivArchi) == 1)
                {
                    // The final false opens the form in add mode with the prompted junctions and
                    // link.
                    FormAddElements form = new FormAddElements(diz, net, netMan, askIn, askOut, askLink, false);
                    form.StartPosition = FormStartPosition.Manual;
                    // Worked position: tvJunkLink at screen (100, 300), 300 px wide, with a 34 px
                    // toolbar, gives (400, 258). That is to the right of the tree and slightly
                    // above it.
                    Point loc = sc_tree_down.PointToScreen(tvJunkLink.Location);
                    loc.X += tvJunkLink.Width;
                    loc.Y -= toolStripAddEdit.Height + 8;
                    form.Location = loc;
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // Only OK reloads, so the new elements appear in the tree.
                        ReloadTreeJuncLink(net);
                    }
                }
            }
        }
        
        /// <summary>
        /// One handler for the three split items. Only the mode passed to SplitLink differs.
        /// </summary>
        private void Tsmi_DividiRamo_Click(object sender, EventArgs e)
        {
            // The split mode is 0 for a point, 1 for the vertices and 2 for a step.
            int divType = 0; //default = PUNTO
            if (sender == tsmi_DividiRamoVertici)
                divType = 1;
            else if (sender == tsmi_DividiRamoPasso)
                divType = 2;

            CdNet net = (CdNet)currentNode.Tag;
            NetSettings ns = netMan.NetworksSettings[net.Tipo];
            if (net != null)
            {
                // Refreshes the linetype list before the split prompt runs.
                LoadLineTypes();
                
                // The pointer is moved to the centre of the primary screen before the pick.
                Cursor.Position = new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                string err = "";
                // A return of 0 with a non-empty err shows the warning. Other returns are silent.
                if (net.SplitLink(diz, divType, ns, netMan.Settings.NumDec, ref err) == 0)
                {
                    if (err != "")
                        MessageBox.Show(err, "CIVIL Design", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // The tree is reloaded whether or not the split succeeded.
                ReloadTreeJuncLink(net);
            }
        }

        /// <summary>
        /// Edits several links at once. AskForLinks prompts in the drawing, and a null or empty
        /// list means nothing was picked, so no form opens.
        /// </summary>
        private void Tsmi_multieditLink_Click(object sender, EventArgs e)
        {
            CdNet net = (CdNet)currentNode.Tag;
            if (net != null)
            {
                LoadLineTypes();
                Cursor.Position = new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                // The pointer is in the middle of the screen when this prompt starts.
                List<CdLink> links = net.AskForLinks(diz);
                if (links != null && links.Count > 0)
                {
                    FormMultiEditLink form = new FormMultiEditLink(diz, links, net, netMan);
                    Point loc = sc_tree_down.PointToScreen(tvJunkLink.Location);
                    loc.X += tvJunkLink.Width;
                    // The form is raised by the toolbar height plus half its own height. A 34 px
                    // toolbar and a 400 px form give 234 px.
                    loc.Y -= toolStripAddEdit.Height + form.Height/2;
                    // Manual placement is required, or the Location set next is not used.
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = loc;
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // Selecting rootNet collapses the data panel, so pre-edit values are not
                        // left displayed.
                        tvJunkLink.SelectedNode = rootNet;
                    }
                }
            }
        }

        /// <summary>
        /// Edits several junctions at once, with the same flow and placement as the link version.
        /// </summary>
        private void Tsmi_multieditJunc_Click(object sender, EventArgs e)
        {
            CdNet net = (CdNet)currentNode.Tag;
            if (net != null)
            {
                Cursor.Position = new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                List<CdJunction> juncs = null;
                // A null or empty list ends the handler without a form.
                juncs = net.AskForJunctions(diz);
                if (juncs != null && juncs.Count >0)
                {
                    FormMultiEditJunc form = new FormMultiEditJunc(diz, juncs, net, netMan);
                    Point loc = sc_tree_down.PointToScreen(tvJunkLink.Location);
                    loc.X += tvJunkLink.Width;
                    loc.Y -= toolStripAddEdit.Height + form.Height/2;
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = loc;
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        tvJunkLink.SelectedNode = rootNet;
                    }
                }
            }
        }
        #endregion

        #region FORM'S EVENTS
        /// <summary>
        /// Builds a Net3DManager for the selected network and asks it to delete the 3D drawing. No
        /// confirmation is asked.
        /// </summary>
        private void Tsmi_cancella3D_Click(object sender, EventArgs e)
        {
            CdNet net = (CdNet)currentNode.Tag;
            NetSettings ns = netMan.NetworksSettings[net.Tipo];
            Net3DManager m3d = new Net3DManager(diz, net, netMan);
            m3d.Delete3DNet(true, true, false);
        }

        /// <summary>
        /// Draws the selected network in 3D after a geometric coherence check. The user may go on
        /// past a failed check or zoom to the link that failed it.
        /// </summary>
        private void Tsmi_rete3D_Click(object sender, EventArgs e)
        {
            // The main window is enabled and focused before the 3D drawing starts.
            CDPaletteCommand.EnableMainWindow(true);
            CDPaletteCommand.SetActiveMainWindow();
            CDPaletteCommand.SetFocusMainWindow();

            CdNet net = (CdNet)currentNode.Tag;
            NetSettings ns = netMan.NetworksSettings[net.Tipo];

            CdLink badLink = null;
            // A return of 0 means vertical sizes exceed a connected junction, and -1 means
            // horizontal sizes do. In both cases badLink names the link.
            int ret = net.ControlloCoerenzaGeometrica(out badLink);

            string msg = "";
            if (ret == 0)
                msg = diz.TrMsg("Ramo ") + badLink.Nome + diz.TrMsg(":\nle dimesioni verticali eccedono uno dei due nodi collegati!");
            else if (ret == -1)
                msg = diz.TrMsg("Ramo ") + badLink.Nome + diz.TrMsg(":\nle dimensioni orizzontali eccedono uno dei due nodi collegati!");
            
            // Any positive return skips the question and draws at once.
            if (ret <= 0)
            {
                msg += diz.TrMsg("\n\nOK = procedere ugualmente.\nAnnulla = Zoom sul ramo problematico.");
                // Cancel is the default button, so pressing Enter zooms to the link instead of
                // going on.
                if(MessageBox.Show(msg, "CIVIL Design", MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    badLink.Zoom();
                    return;
                }
                
            }

            // The wait window stays up for the duration of Draw3DNet and is closed as soon as it
            // returns.
            WaitWnd.WaitWndFun waitWnd = new WaitWnd.WaitWndFun(diz.TrMsg("Creazione rete 3D..."),WaitWnd.GIF_TYPE.CONVEYOR, Color.AliceBlue, Color.Black);
            waitWnd.Show();
            Net3DManager m3d = new Net3DManager(diz, net, netMan);
            int newnet = m3d.Draw3DNet();
            waitWnd.Close();

            // Draw3DNet returns 0 on failure.
            if (newnet == 0)
            {
                MessageBox.Show(diz.TrMsg("Problemi nella creazione della rete 3D!"), "CIVIL Design", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Fires for every finished command. Only the U command is acted on, with the same reload
        /// as the undo branch of Update.
        /// </summary>
        private void Dwg_CommandEnded(object sender, CommandEventArgs e)
        {
            //Se si è annullato un comando facendo Undo, ricarica la rete se è aperta
            if (e.GlobalCommandName == "U")
            {
                // The reload is skipped only while a net-type node is selected. With root or a net
                // selected, it runs, because root's Parent is null.
                if (currentNode.Parent != root)
                {
                    juncNode.Nodes.Clear();
                    linkNode.Nodes.Clear();
                    tvNet.SelectedNode = root;
                    // Every network is reloaded from the drawing, not only the one that was open.
                    // The element area stays hidden until a network is selected again.
                    netMan.Reti.ForEach(t => t.LoadFromDrawing());
                }
            }
        }

        /// <summary>
        /// Deletes the texts of the selected network. Update passes explicit junction and link
        /// lists to the same method, while here both are null.
        /// </summary>
        private void Tsmi_CancellaTesti_Click(object sender, EventArgs e)
        {
            CdNet net = (CdNet)currentNode.Tag;
            net.CancellaTesti(null, null);
        }

        private void Tsmi_DisegnaTesti_Click(object sender, EventArgs e)
        {
            CdNet net = (CdNet)currentNode.Tag;
            NetSettings ns = netMan.NetworksSettings[net.Tipo];
            //forza l'aggiornamento automatico dei testi in attesa di disegnarli
            int atu = 0;
            // Automatic text update is forced on only for this call. It is restored only if it was
            // 0 before.
            if (ns.TextAutoUpdate == 0)
            {
                ns.TextAutoUpdate = 1;
                atu = 1;
            }
            // Null lists here as well. Update passes only the two junctions and the link it has
            // just changed.
            net.DisegnaTesti(ns, netMan.Settings.NumDec, null, null);
            if (atu == 1)
                ns.TextAutoUpdate = 0;
        }

        /// <summary>
        /// Hands the manager, the network and the translations to ExcelManager, which does the
        /// export.
        /// </summary>
        private void Tsmi_excel_Click(object sender, EventArgs e)
        {
            CdNet net = (CdNet)currentNode.Tag;
            ExcelManager xlsMan = new ExcelManager(netMan, net, diz);
            xlsMan.Export();
        }

        /// <summary>
        /// Edits the text settings of the selected network's type. The NetSettings object from the
        /// dictionary goes to the form and is the object written on OK.
        /// </summary>
        private void Tsmi_ImpostaTesti_Click(object sender, EventArgs e)
        {
            CdNet net = (CdNet)currentNode.Tag;
            NetSettings ns = netMan.NetworksSettings[net.Tipo];
            FormTesti form = new FormTesti(diz, ns);
            Point loc = toolStripAddEdit.PointToScreen(toolStripAddEdit.Location);
            form.StartPosition = FormStartPosition.Manual;
            form.Location = loc;
            // Only OK writes the settings file for this net type.
            if (form.ShowDialog() == DialogResult.OK)
            {
                //Salva nel file xml le impostazioni dei testi per il tipo di rete
                string path = netMan.GetNetworkSettingPath(net.Tipo);
                // The file is the per-type path from GetNetworkSettingPath, the same one
                // Tsmi_imposta3D_Click writes.
                ObjectSerializer.WriteXML(ns, path);
             }
        }

        /// <summary>
        /// Wired to the item labelled to align junctions to links. false with a null list is passed
        /// here, while Update passes false with just the two end junctions of a moved link.
        /// </summary>
        private void Tsmi_ruotaNodi_Click(object sender, EventArgs e)
        {
            CdNet net = (CdNet)currentNode.Tag;
            if (net != null)
                net.AllineaNodi(false, null);
        }

        /// <summary>
        /// Wired to the rotation-reset item, which passes true instead of false.
        /// </summary>
        private void Tsmi_resetRuotaNodi_Click(object sender, EventArgs e)
        {
            CdNet net = (CdNet)currentNode.Tag;
            if (net != null)
                net.AllineaNodi(true, null);
        }

        /// <summary>
        /// Wired to the item labelled Spegni, which passes false. Cms_On_Click passes true.
        /// </summary>
        private void Cms_Off_Click(object sender, EventArgs e)
        {
            CdNet net = (CdNet)currentNode.Tag;
            net.OnOff(false);
        }

        private void Cms_On_Click(object sender, EventArgs e)
        {
            CdNet net = (CdNet)currentNode.Tag;
            net.OnOff(true);
        }

        /// <summary>
        /// Follows a pick in the drawing. The owning network is found from the layer name, it is
        /// selected in tvNet, and the matching junction or link is selected in the element tree. If
        /// quick edit is enabled, a small form opens beside the pointer.
        /// </summary>
        private void Dwg_ImpliedSelectionChanged(object sender, EventArgs e)
        {
            //Ricava l'elemento correntemente selezionato e si posiziona
            if (!((Window)_parent).Visible)
                return;
            // scRete is visible only while a net node is selected, so picks are ignored otherwise.
            if (!scRete.Visible)
                return;
            if (juncNode == null || linkNode == null)
                return;
            if (currentNode == null)
                return;

            //Azzeriamo il primo elemento selezionato
            pickFirstObj = null;
            //Chiude la form di Quick Edit se presente
            if (fc != null)
                fc.Close();

            // SelectImplied reads the current pickfirst set. Any status other than OK ends the
            // handler.
            PromptSelectionResult selResult = dwg.Editor.SelectImplied();
            if (selResult.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
            {
                SelectionSet selSet = selResult.Value;
                if (selSet.Count > 0)
                {
                    // Only the last object of the implied selection is examined.
                    SelectedObject selObj = selSet[selSet.Count - 1];
                    ObjectId id = selObj.ObjectId;
                    Autodesk.AutoCAD.DatabaseServices.OpenMode mode = Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead;
                    Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = dwg.Database.TransactionManager;
                    // The transaction is used only to read the entity, and it is aborted on both
                    // exits because nothing is written.
                    Autodesk.AutoCAD.DatabaseServices.Transaction t = tm.StartTransaction();
                    Autodesk.AutoCAD.DatabaseServices.Entity ent = t.GetObject(id, mode) as Autodesk.AutoCAD.DatabaseServices.Entity;

                    // The layer name drives both the network lookup and the element match below.
                    string layer = ent.Layer;
                    // The layer is matched by suffix, ignoring case. If several nets end the layer
                    // name, the first one in netMan.Reti is used.
                    CdNet net = netMan.Reti.FirstOrDefault(t1 => layer.ToLower().EndsWith(t1.Nome.ToLower()));
                    if (net == null)
                    {
                        t.Abort();
                        pickFirstObj = null;
                        return;
                    }

                    //Prima seleziona la rete corretta nel treeview
                    //selezionare in autocad un elemento di un'altra rete seleziona anche la rete di appartenenza
                    //ma non fa nessun refresh e il treeview degli elementi si rimane in quello vecchio (o in stato di root)
                    foreach (TreeNode n in root.Nodes)
                    {
                        foreach (TreeNode n1 in n.Nodes)
                        {
                            if (n1.Text == net.Nome)
                            {
                                tvNet.SelectedNode = n1;
                                currentNode = n1;
                                ReloadTreeJuncLink(net);
                                break;
                            }
                        }
                    }

                    //Se il layer corrente è uguale a quello di destinazione
                    //nella rete è anche presente l'elemento: selezionalo nel treeview
                    if (ent is BlockReference && layer.EndsWith(currentNode.Text))
                    {
                        // Only entities with xdata registered under APP_NETWORKS are matched to
                        // tree elements.
                        ResultBuffer rb = ent.GetXDataForApplication(CdNetManager.APP_NETWORKS);
                        if (rb != null)
                        {
                            // The second xdata value is read as the element name. It must equal
                            // the key given to the node in ReloadTreeJuncLink, or Find returns
                            // nothing.
                            string elName = (string)rb.AsArray().ElementAt(1).Value;
                            // false limits the search to the direct children of juncNode.
                            TreeNode[] found = juncNode.Nodes.Find(elName, false);
                            if (found.Count() > 0)
                            {
                                tvJunkLink.SelectedNode = found[0];
                                // Remembering the pick lets Tsb_edit_Click edit the selected tree
                                // element without prompting again.
                                pickFirstObj = selObj;
                                if (netMan.Settings.QuickEdit == 1)
                                {
                                    // The Tag holds the CdJunction stored by ReloadTreeJuncLink.
                                    CdJunction junc = (CdJunction)tvJunkLink.SelectedNode.Tag;
                                    fc = new FormContext(junc, null, netMan.Settings.NumDec, diz);
                                    fc.StartPosition = FormStartPosition.Manual;
                                    // The quick-edit form opens 50 px to the right of the pointer,
                                    // with its bottom edge 10 px above it.
                                    fc.Location = new Point(Cursor.Position.X + 50, Cursor.Position.Y - fc.Height - 10);
                                    // The back-reference lets the quick-edit form call PerformEdit
                                    // on this palette.
                                    fc.cdpr = this;
                                    fc.Show();
                                }

                            }

                        }
                    }
                    else if (ent is Polyline2d && layer.EndsWith(currentNode.Text))
                    {
                        // Same steps as the junction branch, but searching linkNode and passing
                        // the link to FormContext.
                        ResultBuffer rb = ent.GetXDataForApplication(CdNetManager.APP_NETWORKS);
                        if (rb != null)
                        {
                            string elName = (string)rb.AsArray().ElementAt(1).Value;
                            TreeNode[] found = linkNode.Nodes.Find(elName, false);
                            if (found.Count() > 0)
                            {
                                tvJunkLink.SelectedNode = found[0];
                                pickFirstObj = selObj;
                                if (netMan.Settings.QuickEdit == 1)
                                {
                                    CdLink link = (CdLink)tvJunkLink.SelectedNode.Tag;
                                    fc = new FormContext(null, link, netMan.Settings.NumDec, diz);
                                    fc.StartPosition = FormStartPosition.Manual;
                                    fc.Location = new Point(Cursor.Position.X + 50, Cursor.Position.Y - fc.Height - 10);
                                    fc.cdpr = this;
                                    fc.Show();

                                }

                            }
                        }
                    }
                    else
                    {
                        pickFirstObj = null;
                    }

                    
                    
                    t.Abort();
                }

            }
}

        /// <summary>
        /// Shown only for junction nodes, so the Tag is a CdJunction.
        /// </summary>
        private void Tsmi_zoom_nodo_Click(object sender, EventArgs e)
        {
            CdJunction junc = (CdJunction)tvJunkLink.SelectedNode.Tag;
            if (junc != null)
            {
                junc.Zoom();
            }

        }

        /// <summary>
        /// Shown only for link nodes, so the Tag is a CdLink.
        /// </summary>
        private void Tsmi_zoom_ramo_Click(object sender, EventArgs e)
        {
            CdLink link = (CdLink)tvJunkLink.SelectedNode.Tag;
            if (link != null)
            {
                link.Zoom();
            }

        }

        /// <summary>
        /// Chooses which cms_net items to show for the selected node, then opens the menu at the
        /// click point. Left clicks do nothing here.
        /// </summary>
        private void TvJunkLink_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu is chosen from the node already selected, not the node under the
                // pointer.
                TreeNode n =tvJunkLink.SelectedNode;
                if (n == rootNet)
                {
                    // rootNet gets no menu at all.
                    tvJunkLink.ContextMenuStrip = null;
                }
                else if (n == juncNode)
                {
                    tvJunkLink.ContextMenuStrip = cms_net;
                    // Indices follow cms_net's item order: 0 zoom junction, 1 zoom link, 2 align
                    // junctions, 3 reset rotation, 4 multi-edit junctions, 5 multi-edit links.
                    // Reordering the menu items breaks every block below.
                    cms_net.Items[0].Visible = false;
                    cms_net.Items[1].Visible = false;
                    cms_net.Items[2].Visible = true;
                    cms_net.Items[3].Visible = true;
                    cms_net.Items[4].Visible = true;
                    cms_net.Items[5].Visible = false;
                    cms_net.Show(tvJunkLink, e.X, e.Y);

                }
                else if (n == linkNode)
                {
                    tvJunkLink.ContextMenuStrip = cms_net;
                    cms_net.Items[0].Visible = false;
                    cms_net.Items[1].Visible = false;
                    cms_net.Items[2].Visible = false;
                    cms_net.Items[3].Visible = false;
                    cms_net.Items[4].Visible = false;
                    cms_net.Items[5].Visible = true;
                    cms_net.Show(tvJunkLink, e.X, e.Y);

                }
                else if (n.Parent == juncNode)//Nodo
                {
                    tvJunkLink.ContextMenuStrip = cms_net;
                    cms_net.Items[0].Visible = true;
                    cms_net.Items[1].Visible = false;
                    cms_net.Items[2].Visible = false;
                    cms_net.Items[3].Visible = false;
                    cms_net.Items[4].Visible = false;
                    cms_net.Items[5].Visible = false;
                    cms_net.Show(tvJunkLink, e.X, e.Y);

                }
                else if (n.Parent == linkNode)//Ramo
                {
                    tvJunkLink.ContextMenuStrip = cms_net;
                    cms_net.Items[0].Visible = false;
                    cms_net.Items[1].Visible = true;
                    cms_net.Items[2].Visible = false;
                    cms_net.Items[3].Visible = false;
                    cms_net.Items[4].Visible = false;
                    cms_net.Items[5].Visible = false;
                    cms_net.Show(tvJunkLink, e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// A group node or rootNet collapses the data panel. An element node opens it and lists its
        /// fields with NumDec decimals, in en-US format.
        /// </summary>
        private void TvJunkLink_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == rootNet)
            {
                sc_tree_down.Panel2Collapsed = true;
            }
            else if (e.Node == juncNode)
            {
                sc_tree_down.Panel2Collapsed = true;
            }
            else if (e.Node == linkNode)
            {
                sc_tree_down.Panel2Collapsed = true;
            }
            else if (e.Node.Parent == juncNode)
            {
                // NumDec drives the format. With NumDec = 3 the format is "N3", and 1234.5678
                // shows as "1,234.568" in en-US.
                string fmt = "N" + netMan.Settings.NumDec.ToString();
                lv_data.Items.Clear();
                sc_tree_down.Panel2Collapsed = false;
                gb_data.Text = diz.TrMsg("Dati nodo ") + e.Node.Text;
                // A null Tag returns with the list already cleared and the panel open.
                CdJunction junc = (CdJunction)e.Node.Tag;
                if (junc == null) return;

                //Tipo nodo
                ListViewItem item = new ListViewItem(diz.TrMsg("Tipo nodo"));
                // Any type other than WELL is labelled as a fitting.
                if (junc.Tipo == CdJunction.JUNCTION_TYPE.WELL)
                    item.SubItems.Add(diz.TrMsg("Pozzetto"));
                else
                    item.SubItems.Add(diz.TrMsg("Raccordo"));
                //Aggiunge alla lista
                lv_data.Items.Add(item);

                //Quota testa
                item = new ListViewItem(diz.TrMsg("Quota testa [m]"));
                item.SubItems.Add(junc.Qt.ToString(fmt, ci));
                lv_data.Items.Add(item);

                //Quota fondo
            
                item = new ListViewItem(diz.TrMsg("Quota fondo [m]"));
                item.SubItems.Add(junc.Qf.ToString(fmt, ci));
                lv_data.Items.Add(item);


                //Altezza
                item = new ListViewItem(diz.TrMsg("Altezza [m]"));
                item.SubItems.Add(junc.H.ToString(fmt, ci));
                lv_data.Items.Add(item);


                //Nome blocco
                item = new ListViewItem(diz.TrMsg("Nome blocco"));
                item.SubItems.Add(junc.Blocco);
                lv_data.Items.Add(item);

                //Descrizione
                item = new ListViewItem(diz.TrMsg("Descrizione"));
                item.SubItems.Add(junc.Descrizione);
                lv_data.Items.Add(item);

                //codice Tipo nodo o raccordo
                if (junc.Tipo == CdJunction.JUNCTION_TYPE.FITTING)
                {
                    item = new ListViewItem(diz.TrMsg("Tipo raccordo"));
                    // FittingType holds a path, and only the bare file name is shown. A path
                    // ending in Tee90.dwg shows as Tee90.
                    item.SubItems.Add(Path.GetFileNameWithoutExtension(junc.FittingType));
                    lv_data.Items.Add(item);
                }

                //Materiale
                item = new ListViewItem(diz.TrMsg("Materiale"));
                item.SubItems.Add(junc.Material);
                lv_data.Items.Add(item);

                //Quelle che seguono sono sempre dati in metri
                if (junc.Shape == CdJunction.JUNCTION_SHAPE.QUAD && junc.Tipo == CdJunction.JUNCTION_TYPE.WELL)
                {
                    //Dimensione X
                    item = new ListViewItem(diz.TrMsg("Dimensione X [m]"));
                    item.SubItems.Add(junc.DimX.ToString(fmt, ci));
                    lv_data.Items.Add(item);


                    //Dimensione Y
                    item = new ListViewItem(diz.TrMsg("Dimensione Y [m]"));
                    item.SubItems.Add(junc.DimY.ToString(fmt, ci));
                    lv_data.Items.Add(item);

                }
                else if (junc.Shape == CdJunction.JUNCTION_SHAPE.CIRCULAR && junc.Tipo == CdJunction.JUNCTION_TYPE.WELL)
                {
                    // For circular wells, DimX holds the diameter.
                    item = new ListViewItem(diz.TrMsg("Diametro [m]"));
                    item.SubItems.Add(junc.DimX.ToString(fmt, ci));
                    lv_data.Items.Add(item);

                }
                if (junc.Tipo == CdJunction.JUNCTION_TYPE.WELL)
                {
                    //Spessore pareti
                    item = new ListViewItem(diz.TrMsg("Spessore pareti [m]"));
                    item.SubItems.Add(junc.WallThick.ToString(fmt, ci));
                    lv_data.Items.Add(item);

                    //Spessore base
                    item = new ListViewItem(diz.TrMsg("Spessore base [m]"));
                    item.SubItems.Add(junc.BaseThick.ToString(fmt, ci));
                    lv_data.Items.Add(item);
                }
                
                // Every row is given black text in both cells, overriding the FgColor the paint
                // handler sets on the list.
                foreach (ListViewItem it in lv_data.Items)
                {
                    // Sub-item colours apply only when the item style is not used for sub-items.
                    it.UseItemStyleForSubItems = false;
                    it.SubItems[0].ForeColor = Color.Black;
                    it.SubItems[1].ForeColor = Color.Black;
                }

                lv_data.Columns[0].Width = 150;
                // The value column takes the rest of the width, less 25 px. A 294 px list gives
                // 294 - 150 - 25 = 119.
                lv_data.Columns[1].Width = lv_data.Width - lv_data.Columns[0].Width - 25;

            }
            else if (e.Node.Parent == linkNode)
            {
                // Link details need the network as well, to resolve the two end junctions.
                string fmt = "N" + netMan.Settings.NumDec.ToString();
                CdNet net = (CdNet)currentNode.Tag;
                lv_data.Items.Clear();
                sc_tree_down.Panel2Collapsed = false;
                gb_data.Text = diz.TrMsg("Dati ramo ") + e.Node.Text;
                CdLink link = (CdLink)e.Node.Tag;
                if (link == null) return;

                //Descrizione
                string descr = diz.TrMsg("Descrizione");
                if (link.LinkType == CdLink.LINK_TYPE.CARRIER)
                    descr = diz.TrMsg("Equipaggiamento");

                double pendenza = 0, dislivello = 0, L3 = 0;
                CdJunction nodoInt = null;
                CdJunction nodoOut = null;
                // Both end junctions are fetched first, because the 3D length, level difference
                // and slope depend on them.
                net.GetLinkJunctions(link, out nodoInt, out nodoOut);
                // Lung3D returns the 3D length and outputs the level difference and the slope from
                // the same junctions.
                L3 = link.Lung3D(nodoInt, nodoOut, out dislivello, out pendenza);

                // The first row pairs the description label with Equipment. For CARRIER links the
                // label becomes Equipaggiamento.
                ListViewItem item = new ListViewItem(new string[] { descr, link.Equipment });
                lv_data.Items.Add(item);

                //Materiale
                item = new ListViewItem(new string[] { diz.TrMsg("Materiale"), link.Material });
                lv_data.Items.Add(item);

                // Link sizes are stored in metres and shown as whole units with one decimal. A
                // diameter of 0.25 shows as 250.0 [mm], or 25.0 [cm] for concrete or cement.
                double unit_change_mult = 1000.0;           //default assume [m] con 3 decimali di precisione
                string unit = "[mm]";
                // The material is compared in lower case against the translated names, so a match
                // depends on the current dictionary.
                if (link.Material.ToLower() == diz.TrMsg("calcestruzzo") || link.Material.ToLower() == diz.TrMsg("cemento"))
                {
                    unit_change_mult = 100.0;              //assume [cm] con 2 decimali di precisione
                    unit = "[cm]";
                }


                //Sezione utente
                if (link.SezioneUtente != "")
                {
                    string ds = link.DescrizioneSezUtente();
                    item = new ListViewItem(new string[] { diz.TrMsg("Sezione utente"), ds });
                    lv_data.Items.Add(item);
                }

                //Diametro o Base
                if (link.Altezza == 0)
                {
                    // A zero Altezza labels Diameter as a diameter. Otherwise the same value is
                    // shown as the base width, followed by a height row.
                    item = new ListViewItem(new string[] { diz.TrMsg("Diametro ") + unit, (link.Diameter * unit_change_mult).ToString("N1", ci) });
                }
                else
                {
                    item = new ListViewItem(new string[] { diz.TrMsg("Base ") + unit, (link.Diameter * unit_change_mult).ToString("N1", ci) });
                }
                lv_data.Items.Add(item);

                //Altezza
                if (link.Altezza != 0)
                {
                    item = new ListViewItem(new string[] { diz.TrMsg("Altezza ") + unit, (link.Altezza * unit_change_mult).ToString("N1", ci) });
                    lv_data.Items.Add(item);
                }

                //Spessore
                item = new ListViewItem(new string[] { diz.TrMsg("Spessore ") + unit, (link.Thickness * unit_change_mult).ToString("N1", ci) });
                lv_data.Items.Add(item);
                                
                //OffsetIN, offsetOUT, lung2D, lung 3D, pendenza, dislivello
                item = new ListViewItem(new string[] { diz.TrMsg("Offset iniziale [m]"), link.OffsetIN.ToString(fmt, ci)});
                lv_data.Items.Add(item);

                item = new ListViewItem(new string[] { diz.TrMsg("Offset finale [m]"), link.OffsetOUT.ToString(fmt, ci) });
                lv_data.Items.Add(item);

                // The 2D length comes from the link alone, with no junctions needed.
                item = new ListViewItem(new string[] { diz.TrMsg("Lunghezza 2D [m]"), link.Lung2D().ToString(fmt, ci)});
                lv_data.Items.Add(item);

                item = new ListViewItem(new string[] { diz.TrMsg("Lunghezza 3D [m]"), L3.ToString(fmt, ci) });
                lv_data.Items.Add(item);

                // The slope is stored as a fraction and shown as a percentage. With NumDec = 2,
                // 0.015 shows as "1.50".
                item = new ListViewItem(new string[] { diz.TrMsg("Pendenza [%]"), (pendenza * 100).ToString(fmt, ci) });
                lv_data.Items.Add(item);

                item = new ListViewItem(new string[] { diz.TrMsg("Dislivello [m]"), dislivello.ToString(fmt, ci) });
                lv_data.Items.Add(item);

                //Numero tubazioni parallele
                string descr2 = diz.TrMsg("N° tubazioni parallele");
                if (link.LinkType == CdLink.LINK_TYPE.CARRIER)
                    descr2 = diz.TrMsg("N° cavidotti paralleli");
                // The count is an integer, printed with plain ToString and no decimals.
                item = new ListViewItem(new string[] { descr2, link.NumParallelPipes.ToString()});
                lv_data.Items.Add(item);

                foreach (ListViewItem it in lv_data.Items)
                {
                    it.UseItemStyleForSubItems = false;
                    it.SubItems[0].ForeColor = Color.Black;
                    it.SubItems[1].ForeColor = Color.Black;
                }

                lv_data.Columns[0].Width = 150;
                lv_data.Columns[1].Width = lv_data.Width - lv_data.Columns[0].Width - 25;
            }
        }

        /// <summary>
        /// Opens the settings of the selected network type. The dialog result is not checked here.
        /// </summary>
        private void Cms_netSettings_Click(object sender, EventArgs e)
        {
            LoadLineTypes();

            // The type node's text is the key into NetworksSettings, so this is valid only on a
            // type node.
            string netType = currentNode.Text;
            NetSettings ns = netMan.NetworksSettings[netType];
            FormNetSettings form = new FormNetSettings(diz, netType, ns, netMan);
            form.StartPosition = FormStartPosition.Manual;
            Point loc = tvNet.PointToScreen(currentNode.Bounds.Location);
            form.Location = loc;
            form.ShowDialog();
        }
        
        /// <summary>
        /// Opens the general settings, passing the settings object and the path of the
        /// GeneralSettings.set file.
        /// </summary>
        private void Tsb_generalSettings_Click(object sender, EventArgs e)
        {
            // The path is built by concatenation, so GetMainFolder() must end with a directory
            // separator.
            FormGeneralSettings form = new FormGeneralSettings(diz, netMan.Settings, netMan.GetMainFolder() + "GeneralSettings.set");
            // The form opens 20 px right of and 20 px below the settings button.
            Point loc = toolStripUp.PointToScreen(tsb_generalSettings.Bounds.Location);
            loc.X += 20;
            loc.Y += 20;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = loc;
            if (form.ShowDialog() == DialogResult.OK)
            {
                // With quick edit on, the QPMODE system variable is also set.
                if (netMan.Settings.QuickEdit == 1)
                {
                    IGeneralUtilsMgd gu = CADFactory.GetGeneralUtils();
                    CADDatoArrayMgd val = new CADDatoArrayMgd(1, 0);
                    gu.SetVar("QPMODE", val);
                }
            }
        }

        /// <summary>
        /// Entry point for the quick-edit form. The _parent parameter is that form, and it hides
        /// the palette-set field of the same name inside this method.
        /// </summary>
        public void PerformEdit(Point pt, Form _parent)
        {
            _parent.Close();
            // Clicks = 3 marks the call as coming from here, so Tsb_edit_Click places the edit
            // form at pt instead of beside the tree. The quick-edit form is closed first.
            Tsb_edit_Click(null, new MouseEventArgs( MouseButtons.Left, 3, pt.X, pt.Y, 0));
        }

        /// <summary>
        /// Edits one junction or link, chosen either from the drawing or from the remembered pick.
        /// The tree is reloaded after OK.
        /// </summary>
        private void Tsb_edit_Click(object sender, MouseEventArgs e)
        {
            // The buttons are wired to MouseDown, which also fires for right and middle clicks, so
            // anything but the left button is ignored.
            if (e.Button != MouseButtons.Left)
                return;

            LoadLineTypes();
            // currentNode must be a network node, because its Tag is cast to CdNet.
            CdNet net = (CdNet)currentNode.Tag;
            CdJunction oldJunc = null;
            CdLink oldLink = null;
            if (net != null)
            {
                int ret = 0;
                // Without a remembered pick, the user is asked which element to edit. With one,
                // the selected tree node is used. If that node is neither a junction nor a link,
                // ret stays 0 and nothing opens.
                if (pickFirstObj == null)
                {
                    //Menu a tendina di selezione del tipo di oggetto da editare
                    Point p = tvJunkLink.PointToScreen(toolStripAddEdit.Location);
                    Cursor.Position = new Point(p.X + Width + 100, p.Y);
                    ret = net.AskForEditing(out oldJunc, out oldLink, diz);
                }
                else
                {
                    if (tvJunkLink.SelectedNode.Parent == juncNode)
                    {
                        oldJunc = (CdJunction)tvJunkLink.SelectedNode.Tag;
                        // The editor always receives a junction and a link. The one not being
                        // edited is a fresh empty object.
                        oldLink = new CdLink();
                        ret = 1;
                    }
                    else if (tvJunkLink.SelectedNode.Parent == linkNode)
                    {
                        oldJunc = new CdJunction();
                        oldLink = (CdLink)tvJunkLink.SelectedNode.Tag;
                        ret = 1;
                    }
                }

                //richiama il form di aggiunta nodi appropriato
                
                if (ret == 1)
                {
                    // The element not being edited is passed as an empty instance. The final true
                    // is passed only from this edit path, while the add paths pass false.
                    FormAddElements form = new FormAddElements(diz, net, netMan, oldJunc, new CdJunction(), oldLink, true);
                    form.StartPosition = FormStartPosition.Manual;
                    Point loc = sc_tree_down.PointToScreen(tvJunkLink.Location);
                    loc.X += tvJunkLink.Width;
                    loc.Y -= toolStripAddEdit.Height + 8;
                    // Only PerformEdit passes three clicks.
                    if (e.Clicks == 3)
                        loc = new Point(e.X, e.Y);
                    form.Location = loc;
                    // Only OK reloads the tree. Cancel leaves it as it was.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        ReloadTreeJuncLink(net);
                    }   
                }
            }
        }

        /// <summary>
        /// Adds one junction. The prompt must return a positive value and a non-null junction
        /// before the form opens.
        /// </summary>
        private void Tsb_addJunc_Click(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            CdNet net = (CdNet)currentNode.Tag;
            NetSettings ns = netMan.NetworksSettings[net.Tipo];
            if (net != null)
            {
                Point p = tvJunkLink.PointToScreen(toolStripAddEdit.Location);
                Cursor.Position = new Point(p.X + Width + 100, p.Y);

                CdJunction junc = null;
                if (net.AskForAddingJunc(out junc, diz, ns) > 0)
                {
                    if (junc != null)
                    {
                        // The link argument here is null, while the edit path passes an empty
                        // CdLink.
                        FormAddElements form = new FormAddElements(diz, net, netMan, junc, new CdJunction(), null, false);
                        form.StartPosition = FormStartPosition.Manual;
                        Point loc = sc_tree_down.PointToScreen(tvJunkLink.Location);
                        loc.X += tvJunkLink.Width;
                        loc.Y -= toolStripAddEdit.Height + 8;
                        form.Location = loc;
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                                ReloadTreeJuncLink(net);
                        }
                    }
                }
                

            }
        }

        /// <summary>
        /// Adds one link between two junctions. Only a prompt result of exactly 1 opens the form.
        /// </summary>
        private void Tsb_addLink_Click(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            // Refreshes the linetype list so the form offers the drawing's current linetypes.
            LoadLineTypes();

            CdNet net = (CdNet)currentNode.Tag;
            if (net != null)
            {
                NetSettings ns = netMan.NetworksSettings[net.Tipo];

                Point p = tvJunkLink.PointToScreen(toolStripAddEdit.Location);
                Cursor.Position = new Point(p.X + Width + 100, p.Y);
                if (net.AskForAddingLink(out askIn, out askOut, out askLink, diz, ns) == 1)
                {
                    FormAddElements form = new FormAddElements(diz, net, netMan, askIn, askOut, askLink, false);
                    form.StartPosition = FormStartPosition.Manual;
                    Point loc = sc_tree_down.PointToScreen(tvJunkLink.Location);
                    loc.X += tvJunkLink.Width;
                    loc.Y -= toolStripAddEdit.Height + 8;
                    form.Location = loc;
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        ReloadTreeJuncLink(net);
                    }
                }
            }
        }

        /// <summary>
        /// true disables the network tree panel and both toolbars, and false enables them again.
        /// </summary>
        private void Freeze(bool freeze)
        {
            sc_tree_up.Panel2.Enabled = !freeze;
            toolStripAddEdit.Enabled = !freeze;
            toolStripUp.Enabled = !freeze;
        }

        /// <summary>
        /// Deletes the selected network after a Yes/No question. No returns before anything
        /// changes.
        /// </summary>
        private void Cms_deleteRete_Click(object sender, EventArgs e)
        {
            if (currentNode != null)
            {
                // A null owner is passed, so the message box has no owner window.
                if (MessageBox.Show(null, diz.TrMsg("Eliminare l'intera rete selezionata?"), "CIVIL Design", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;
                CdNet net = (CdNet)currentNode.Tag;
                // The net is removed from the list and the list saved before its entities are
                // erased. If Update is notified of those erasures, it finds no net of that name
                // and does nothing.
                netMan.Reti.Remove(net);
                netMan.SaveNetworksInDrawing();
                // The drawing entities are erased after the saved list no longer holds the
                // network.
                net.Erase();
                // Only the tree node is removed. currentNode still refers to it until the next
                // selection.
                currentNode.Remove();
            }
        }

        /// <summary>
        /// Tracks the selection in currentNode and shows the element area only for network nodes.
        /// Every network selection reloads its elements.
        /// </summary>
        private void TvNet_AfterSelect(object sender, TreeViewEventArgs e)
        {
            currentNode = e.Node;
            // Root and type nodes have no elements to show, so the element area is hidden.
            if (e.Node == root || e.Node.Parent == root)
            {
                scRete.Visible = false;
            }
            else
            {
                // Until the project manager is initialised, a net selection leaves the element
                // area as it was.
                if (!IsInit())
                    return;
                CdNet net = (CdNet)e.Node.Tag;
                ReloadTreeJuncLink(net);
                scRete.Visible = true;
            }
        }

        /// <summary>
        /// Adds a network under the selected type node. FormNet receives the type name from the
        /// node text.
        /// </summary>
        private void Cms_addRete_Click(object sender, EventArgs e)
        {
            FormNet form = new FormNet(diz, netMan, tvNet.SelectedNode.Text);
            if (form.ShowDialog() == DialogResult.OK)
            {
                // The new net is expected to be the last one FormNet added to netMan.Reti. It is
                // added under the type node it was created from.
                CdNet net = netMan.Reti.Last();
                // The node is keyed and labelled with the network name and uses image 0, and its
                // Tag carries the CdNet.
                currentNode.Nodes.Add(net.Nome, net.Nome, 0, 0).Tag = net;
                currentNode.Expand();
                // Selecting root afterwards hides the element area.
                tvNet.SelectedNode = root;
            }
        }

        /// <summary>
        /// Chooses the cms_reti items from currentNode, not from the node under the pointer. Only a
        /// right click shows the menu, and any other click clears it.
        /// </summary>
        private void TvNet_MouseDown(object sender, MouseEventArgs e)
        {
            if (currentNode == null || currentNode == root)
            {
                tvNet.ContextMenuStrip = null;
                return;
            }

            // tvNet has three levels: root, net types, and nets. Parent == root means a type node,
            // and Parent.Parent == root means a net node.
            if (currentNode.Parent == root && e.Button == MouseButtons.Right)
            {
                tvNet.ContextMenuStrip = cms_reti;
                // Indices follow cms_reti's item order: 0 add net, 1 on, 2 off, 3 delete, 4
                // settings. A type node offers add and settings, and a net node offers on, off and
                // delete.
                cms_reti.Items[0].Visible = true;
                cms_reti.Items[1].Visible = false;
                cms_reti.Items[2].Visible = false;
                cms_reti.Items[3].Visible = false;
                cms_reti.Items[4].Visible = true;
                // The settings item is relabelled with the type name, so a type called Acqua shows
                // as Impostazioni Acqua after translation.
                cms_reti.Items[4].Text = diz.TrMsg("Impostazioni ") + currentNode.Text;

                cms_reti.Show(tvNet, e.X, e.Y);
                //tipo rete
            }
            else if (currentNode.Parent.Parent == root && e.Button == MouseButtons.Right)
            {
                tvNet.ContextMenuStrip = cms_reti;
                cms_reti.Items[0].Visible = false;
                cms_reti.Items[1].Visible = true;
                cms_reti.Items[2].Visible = true;
                cms_reti.Items[3].Visible = true;
                cms_reti.Items[4].Visible = false;

                cms_reti.Show(tvNet, e.X, e.Y);
                //rete
            }
            else
            {
                tvNet.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// Calls this control's Close, which removes the palette from the palette set.
        /// </summary>
        private void Tsb_exit_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        //implementazione di ICDPaletteSet
        #region ICDPaletteSet IMPLEMENTATION
        public string PaletteName
        {
            // Translated title, used both as the palette's name and as the key Close removes it
            // by.
            get { return diz.TrMsg("RETI TECNOLOGICHE"); }
        }

        /// <summary>
        /// Assigning the set subscribes to its document-became-current and document-destroyed
        /// events.
        /// </summary>
        public CDPaletteSet PaletteSet
        {
            get { return _parent; }
            set
            {
                _parent = value;
                _parent.DwgBecameCurrent += new DocumentCollectionEventHandler(_parent_DwgBecameCurrent);
                _parent.DwgDestroyed += new DocumentDestroyedEventHandler(_parent_DwgDestroyed);
            }
        }

        void _parent_StateChanged(object sender, PaletteSetStateEventArgs e)
        {
            if (_parent != null && _parent.Visible)
            {
                switch (e.NewState)
                {
                }
            }
        }

        /// <summary>
        /// Moves the document handlers to the newly active document and rebuilds the panel from its
        /// drawing. It returns early after Close or when the event carries no document or database.
        /// </summary>
        void _parent_DwgBecameCurrent(object sender, DocumentCollectionEventArgs e)
        {
            // After Close the palette is not rebuilt on document switches.
            if (paletteRemoved) return;
            if (e.Document == null || e.Document.Database == null) return;
            // The panel and its document handlers follow the active document; the panel is rebuilt from its drawing.
            dwg.ImpliedSelectionChanged -= Dwg_ImpliedSelectionChanged;
            dwg.CommandEnded -= Dwg_CommandEnded;
            dwg = e.Document;
            dwg.ImpliedSelectionChanged += new EventHandler(Dwg_ImpliedSelectionChanged);
            dwg.CommandEnded += new CommandEventHandler(Dwg_CommandEnded);
            if (_parent != null)
            {
                // Shows the palette again, since DwgDestroyed may have hidden it, then InitForm
                // rereads the networks into the same netMan.
                _parent.Visible = true;
                InitForm();
            }
        }

        void _parent_DwgDestroyed(object sender, DocumentDestroyedEventArgs e)
        {
            // The palette is hidden only when no document is left active.
            if (_parent != null && _parent.GetDwgManager().MdiActiveDocument == null)
            {
                _parent.Visible = false;
            }
        }

        /// <summary>
        /// Removes this palette from its set and unhooks the document events. Before PaletteSet has
        /// been assigned it does nothing.
        /// </summary>
        public void Close()
        {
            if (_parent != null)
            {
                // The palette is removed by its translated name, which must be the same name it
                // was added under.
                _parent.RemovePalette(this.PaletteName);
                // Set before the handlers are removed, so any later document switch returns at
                // once.
                paletteRemoved = true;
                dwg.ImpliedSelectionChanged -= Dwg_ImpliedSelectionChanged;
                dwg.CommandEnded -= Dwg_CommandEnded;
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds both trees from the drawing. It runs from the constructor and on every document
        /// switch, and afterwards root is selected, the data panel is collapsed and the element
        /// tree shows only its empty groups.
        /// </summary>
        private void InitForm()
        {
            // The top toolbar gets MyRenderer2 and the element toolbar MyRenderer.
            System.Windows.Forms.ToolStripRenderer renderer1 = new MyRenderer2();
            toolStripUp.Renderer = renderer1;

            System.Windows.Forms.ToolStripRenderer renderer2 = new MyRenderer();
            toolStripAddEdit.Renderer = renderer2; 
            
            tsl_topologia.Text = diz.TrMsg("Topologia:");
            tvNet.Nodes.Clear();
            // Networks are read before the tree is built, because the loop below groups
            // netMan.Reti by type.
            netMan.ReadNetworksFromDrawing();
            tsl_Title.Text = diz.TrMsg("RETI TECNOLOGICHE");

            // Root is the only node with key "root" and no image.
            root = tvNet.Nodes.Add("root", diz.TrMsg("ELENCO RETI"), -1, -1);
            root.NodeFont = new System.Drawing.Font(this.Font, FontStyle.Bold);
            // Reassigning the text after setting a bold NodeFont makes the TreeView re-measure the
            // label, so the bold text is not clipped.
            root.Text = root.Text;

            // Each pair is a type name and an image path. The name is both the node key and the
            // ImageList key.
            foreach (KeyValuePair<string, string> netType in netMan.NetTypes)
            {
                System.Drawing.Image img = null;
                TreeNode node=null;
                // An empty image path gives the type node image 0. Otherwise the bitmap is loaded
                // from the path, once, as a copy that leaves the file free, and stored under the type name.
                if (netType.Value != "")
                {
                    if (!IL_tvNet.Images.ContainsKey(netType.Key))
                    {
                        using (Bitmap file = new Bitmap(netType.Value, false))
                            img = new Bitmap(file);
                        IL_tvNet.Images.Add(netType.Key, img);
                    }
                    // The image is chosen by key, so a type reuses the bitmap loaded on an earlier
                    // rebuild.
                    node = root.Nodes.Add(netType.Key, netType.Key, netType.Key, netType.Key);
                }
                else
                {
                    node = root.Nodes.Add(netType.Key, netType.Key, 0, 0);
                }

                if (node != null)
                {
                    // Net nodes carry their CdNet in Tag. Every handler that casts currentNode.Tag
                    // relies on this.
                    netMan.Reti.Where(t => t.Tipo == netType.Key).ToList().ForEach(t => {node.Nodes.Add(t.Nome).Tag = t; });
                }
            }

            // Selecting root raises TvNet_AfterSelect, which sets currentNode to root and hides
            // the element area.
            tvNet.ExpandAll();
            tvNet.SelectedNode = root;
            sc_tree_down.Panel2Collapsed = true;
            
            
            //elementi giunzioni e link
            tvJunkLink.Nodes.Clear();
            // rootNet, juncNode and linkNode are the fixed nodes that the handlers compare
            // against. Image indices 0, 1 and 2 follow IL_elem.
            rootNet = tvJunkLink.Nodes.Add("net", "net", 0, 0);
            juncNode = rootNet.Nodes.Add("juncs", diz.TrMsg("NODI"), 1, 1);
            linkNode = rootNet.Nodes.Add("links", diz.TrMsg("RAMI"), 2, 2);

            tvJunkLink.ExpandAll();

            // Translation runs after the trees are built.
            TranslateForm.Translate(Controls, diz);
            TranslateForm.Translate(toolStripUp, diz);
            TranslateForm.Translate(toolStripAddEdit, diz);
            TranslateForm.Translate(cms_reti, diz);
            TranslateForm.Translate(cms_net, diz);
        }

        /// <summary>
        /// Lists every record name found with an empty prefix in table type 10052. For each name
        /// other than ByBlock and ByLayer it reads the value requested with code 3 as the
        /// description.
        /// </summary>
        void LoadLineTypes()
        {
                // The list is refilled from the drawing's linetype table each time, so it matches
                // the current drawing.
                netMan.Linetypes.Clear();
                ITableUtilsMgd tbl = CADFactory.GetTableUtils();
                CADDatoArrayMgd arr = new CADDatoArrayMgd();
                tbl.FindTableRecordsByNamePrefix(arr, 10052, "", null);
                for (int i = 0; i < arr.GetCount(); i++)
                {
                    string name = arr[i].GetStringa();
                    // ByBlock and ByLayer are kept with their own name as description and no table
                    // lookup.
                    if(name == "ByBlock" || name == "ByLayer")
                    {
                        netMan.Linetypes.Add(new LineType(name, name));
                        continue;
                    }
                    ITableRecordIDMgd trid = null;
                    // A linetype whose record cannot be found is left out.
                    if (tbl.FindTableRecord(out trid, 10052, name, null) != 0)
                    {
                        CADDatoArrayMgd c = new CADDatoArrayMgd();
                        c.Add(3);
                        trid.GetDato(c);
                        string desc = c[0].GetStringa();
                        netMan.Linetypes.Add(new LineType(name, desc));
                    }
                }
        }

        /// <summary>
        /// Callers use it after any change to a network. It also resets the selection, so the data
        /// list never shows stale values.
        /// </summary>
        private void ReloadTreeJuncLink(CdNet net)
        {
            // The element tree is cleared and refilled for one net. Nodes are keyed by element
            // name so Nodes.Find can locate them.
            juncNode.Nodes.Clear();
            linkNode.Nodes.Clear();
            // The top node shows the network name, so after a reload triggered from Update it
            // names that network even if another was open.
            rootNet.Text = net.Nome;
            foreach (CdJunction j in net.Nodi)
            {
                // Junction nodes use image 1 and link nodes image 2, matching the keys set for
                // IL_elem.
                juncNode.Nodes.Add(j.Nome, j.Nome, 1, 1).Tag = j;
            }
            foreach (CdLink l in net.Rami)
            {
                linkNode.Nodes.Add(l.Nome, l.Nome, 2, 2).Tag = l;
            }

            // Sort orders every level by text, including the two group nodes.
            tvJunkLink.Sort();
            rootNet.ExpandAll();
            // Selecting rootNet collapses the data panel.
            tvJunkLink.SelectedNode = rootNet;
        }

        /// <summary>
        /// Frees any loaded tracciati, then selects entities with mode "_X" and a filter that is an
        /// OR group of two conditions between the -4 markers, asking for at most 10000 of them.
        /// Each entity is loaded into a new ITracciato and kept only when caricaDaId returns
        /// non-zero.
        /// </summary>
        void LoadTracciati()
        {
            LiberaTracciati();
            IEntityUtilsMgd eu = CADFactory.GetEntityUtils();
            CADDatoArrayMgd ret = new CADDatoArrayMgd();
            CADDatoArrayMgd filtro = new CADDatoArrayMgd();
            filtro.Add(-4, "<or");
            filtro.Add(1001, "CD-CIVIL_DESIGN-CD-PD");
            filtro.Add(5020, "CDTRACCIATO");
            filtro.Add(-4, "or>");

            CADDatoArrayMgd ssvar = new CADDatoArrayMgd();
            int n = eu.SSGetEntity(ssvar, "_X", null, null,
                filtro, 10000);

            if (n != 0)
            {
                ITracciatoFactoryMgd factory = ITracciatoFactoryMgd.getFactory(0);
                foreach (CADDatoArrayMgd.CADDato en in ssvar)
                {
                    IEntityIDMgd id = en.GetEntityID();
                    ITracciato t = (ITracciato)factory.getTracciato(0);
                    int erset3 = t.caricaDaId(id);
                    if (erset3 != 0)
                        tracciati.Add(id, t);
                }
                foreach (ITracciato t in tracciati.Values)
                {
                    DatoMgd _nome = new DatoMgd();
                    t.getDato(22400, _nome);
                }
            }
        }

        /// <summary>
        /// Frees each native pointer before clearing the map, so the map never holds freed objects.
        /// </summary>
        void LiberaTracciati()
        {
            foreach (ITracciato t in tracciati.Values)
            {
                t.liberaPtr();
            }
            tracciati.Clear();
        }

        /// <summary>
        /// Network selections in TvNet_AfterSelect wait on this check.
        /// </summary>
        private bool IsInit()
        {
            return CDProjectManager.IsCDInizializzato();
        }

        /// <summary>
        /// Queues a command string on the current document, asking it to activate the document and
        /// not to echo the command. A null dwg sends nothing.
        /// </summary>
        private void SendCommandLine(string msg)
        {
            if (dwg != null)
            {
                dwg.SendStringToExecute(msg, true, false, false);
            }
        }

        #region IUpdateObserverMgd Implementation (UPDATE)
        /// <summary>
        /// Observer callback for a network entity. Event 1 refuses some commands. Event 0 removes
        /// the element from the model, or reloads every network after undo. Event 2 writes moved
        /// link vertices or a moved junction back into the model and redraws what depends on them.
        /// </summary>
        public void Update(IEntityIDMgd id, int evento, string cmd)
        {
            // Selecting rootNet collapses the data panel, so values about to change are not left
            // on screen.
            tvJunkLink.SelectedNode = rootNet;
            
            // For event 1, DROPGEOM and COPY on a network entity are refused and undone. No other
            // command is acted on for this event.
            if(evento == 1)
            {
                if (cmd == "DROPGEOM" || cmd == "COPY")
                {
                    CADFactory.GetGeneralUtils().Prompt(diz.TrMsg("\nOperazione non consentita!"));
                    CADFactory.GetGeneralUtils().SendToExecute("_u\n");
                }

                return;
            }

            IEntityIDMgd ij = null;
            IEntityIDMgd il = null;
            // Only graphical type 10032 is handled as a junction (ij) and 10022 as a link (il).
            // Any other entity is ignored after the tree reset above.
            if (id.GetGraphicalType() == 10032)
                ij = id;
            else if (id.GetGraphicalType() == 10022)
                il = id;
            else
                return;

            //se evento = post-update
            if (evento == 0)
            {
                //se è cancella
                if(cmd != "U")
                    #region CANCELLA
                {
                    // Both the layer and the network name start empty. An entity whose layer lacks
                    // the prefix keeps an empty name and is skipped below.
                    string layer = "";
                    string nomerete = "";
                    id.GetLayer(ref layer);
                    if (layer.StartsWith(CdNetManager.LAYER_NET_PREFIX))
                    {
                        // The net name is whatever follows the prefix. For example,
                        // LAYER_NET_PREFIX + "R1" gives "R1". A layer without the prefix leaves
                        // the name empty, and nothing is done. The lookup below matches the name
                        // exactly.
                        nomerete = layer.Substring(CdNetManager.LAYER_NET_PREFIX.Length, layer.Length - CdNetManager.LAYER_NET_PREFIX.Length);
                    }
                    // The current document is locked before the model and drawing are changed from
                    // inside this notification.
                    CADFactory.GetGeneralUtils().LockCurDoc(true);
                    if (ij != null && nomerete != "")       //Nodo
                    {
                        // The lookup matches the exact network name, unlike the suffix match in
                        // Dwg_ImpliedSelectionChanged.
                        CdNet net = netMan.Reti.FirstOrDefault(t => t.Nome == nomerete);
                        if (net != null)
                        {
                            // The element name is read from the entity and matched exactly against
                            // Nodi.
                            string name = CdNet.GetElementName(id);
                            CdJunction junc = net.Nodi.FirstOrDefault(t => t.Nome == name);
                            if (junc != null)
                            {
                                // Connected links are collected before the junction is removed:
                                // every link whose J_in or J_out equals the name. Their texts are
                                // deleted while junction and links are still in the net. The links
                                // are then removed and erased with the junction.
                                List<CdLink> links = net.Rami.Where(t => t.J_in == name || t.J_out == name).ToList();
                                net.CancellaTesti(new List<CdJunction>() { junc }, links);
                                net.Nodi.Remove(junc);
                                links.ForEach(l => {
                                    net.Rami.Remove(l);
                                    l.Erase();
                                });
                                // The tree switches to this network even if another network was
                                // shown.
                                ReloadTreeJuncLink(net);
                            }
                        }
                    }
                    else if (il != null && nomerete != "")  //Ramo
                    {
                        CdNet net = netMan.Reti.FirstOrDefault(t => t.Nome == nomerete);
                        if (net != null)
                        {
                            string name = CdNet.GetElementName(id);
                            CdLink link = net.Rami.FirstOrDefault(t => t.Nome == name);
                            if (link != null)
                            {
                                // The texts go first, while the link is still in Rami. The link is
                                // then dropped from the model and its drawing entity erased.
                                net.CancellaTesti(null, new List<CdLink>() { link });
                                // The link leaves Rami before its entity is erased, so a
                                // notification for that erase finds no link of that name.
                                net.Rami.Remove(link);
                                link.Erase();

                                ReloadTreeJuncLink(net);
                            }
                        }
                    }
                }
                    #endregion
                  
                //se è undo
                else
                {
                    // Undo rebuilds every net from the drawing, not only the open one. Selecting
                    // root hides the element panel until a net is chosen again.
                    juncNode.Nodes.Clear();
                    linkNode.Nodes.Clear();
                    tvNet.SelectedNode = root;
                    netMan.Reti.ForEach(t => t.LoadFromDrawing());
                }
            }
            else if (evento == 2)
            {
                
                // For event 2, only these three commands are synchronised back into the model.
                // Other modifications are not tracked.
                if (cmd == "GRIP_STRETCH"  || cmd == "DROPGEOM" || cmd =="MOVE")
                {
                    // Same layer parsing as the event 0 branch.
                    string layer = "";
                    string nomerete = "";
                    id.GetLayer(ref layer);
                    if (layer.StartsWith(CdNetManager.LAYER_NET_PREFIX))
                    {
                        nomerete = layer.Substring(CdNetManager.LAYER_NET_PREFIX.Length, layer.Length - CdNetManager.LAYER_NET_PREFIX.Length);
                    }
                    if (il != null && nomerete != "")   //ramo
                    {
                        string name = CdNet.GetElementName(il);
                        CdNet net = netMan.Reti.FirstOrDefault(t => t.Nome == nomerete);
                        if (net != null)
                        {
                            CdLink link = net.Rami.FirstOrDefault(t => t.Nome == name);
                            if (link != null)
                            {
                                // A copy of the entity through the polyline interface. A null
                                // result skips the sync.
                                IPolylineIDMgd polyCopy = (IPolylineIDMgd)il.GetCopiaAs(10001);
                                if (polyCopy != null)
                                {
                                    //ricava anche i POINTS senza comprimere le 2D
                                    CADDatoArrayMgd d = new CADDatoArrayMgd();
                                    // Code 10 asks for the vertex list, and d[0] then holds an
                                    // array of points.
                                    d.Add(10);
                                    polyCopy.GetVertexes(d);
                                    CADDatoArrayMgd arr = d[0].GetArray();
                                    // An empty polyline or a link with no stored vertices skips
                                    // all checks and updates.
                                    if (arr.GetCount() > 0 && link.Vertici.Count > 0)
                                    {
                                        Point3DMgd startVertex = arr[0].GetPunto();         //punto iniziale del poly modificato
                                        Point3DMgd endVertex = arr[arr.GetCount() - 1].GetPunto();       //punto finale del poly modificato

                                        Point3DMgd a = link.Vertici.First();                         //primo punto del ramo
                                        Point3DMgd b = link.Vertici.Last();                            //ultimo punto del ramo

                                        // count is the number of moved ends, 0, 1 or 2. Any
                                        // non-zero count undoes the command.
                                        int count = 0;
                                        // Only x and y are compared, with a tolerance of 0.0001. A
                                        // change of z alone at an end passes. Moving either end of
                                        // a link is rejected and undone, because link ends follow
                                        // their junctions.
                                        if (Math.Abs(startVertex.x - a.x) > 0.0001 || Math.Abs(startVertex.y - a.y) > 0.0001)
                                            count++;
                                        if (Math.Abs(endVertex.x - b.x) > 0.0001 || Math.Abs(endVertex.y - b.y) > 0.0001)
                                            count++;
                                        if (count > 0)
                                        {
                                            CADFactory.GetGeneralUtils().Prompt(diz.TrMsg("\nPer spostare un ramo, agire sul nodo relativo."));
                                            CADFactory.GetGeneralUtils().SendToExecute("_u\n");
                                            return;
                                        }

                                        // Same vertex count with more than two vertices is treated
                                        // as a pure vertex drag, so positions from index 1 to the
                                        // end are copied in place. Index 0 is left alone because
                                        // the endpoint test above already matched it within
                                        // 0.0001.
                                        if (arr.GetCount() > 2 && arr.GetCount() == link.Vertici.Count)                //assume solo spostamento di vertici
                                        {
                                            // The loop also overwrites the last vertex, which the
                                            // end test has already matched within the tolerance.
                                            for (int i = 1; i <= arr.GetCount() - 1; i++)
                                                link.Vertici[i] = arr[i].GetPunto();
                                        }
                                        else if (arr.GetCount() >= 2)                       //ha rimosso o aggiunto vertici: ricalcola
                                        {
                                            // The vertex count changed, or the link has only two
                                            // vertices. The list is rebuilt from the link's own
                                            // first and last points, and only the inner points
                                            // come from the polyline. For example, a 5-vertex
                                            // polyline on a 4-vertex link gives a, p1, p2, p3, b.
                                            link.Vertici.Clear();
                                            link.Vertici.Add(a);
                                            for (int i = 1; i < arr.GetCount() - 1; i++)
                                                link.Vertici.Add(arr[i].GetPunto());
                                            link.Vertici.Add(b);
                                        }
                                        else if (arr.GetCount() < 2)
                                        {
                                            // Reached only with a single vertex, because an empty
                                            // array skips this whole block. The edit is undone and
                                            // the link is left as it was.
                                            CADFactory.GetGeneralUtils().Prompt(diz.TrMsg("\nPolilinea degenere!"));
                                            CADFactory.GetGeneralUtils().SendToExecute("_u\n");
                                            return; //non aggiorna niente
                                        }

                                        //punti IN e OUT potrebbero variare al variare del tratto del poly
                                        CdJunction junctIn = null;
                                        CdJunction junctOut = null;
                                        net.GetLinkJunctions(link, out junctIn, out junctOut);
                                        if (junctIn != null && junctOut != null)
                                        {
                                            NetSettings ns = netMan.NetworksSettings[net.Tipo];
                                            //setta la rotazione anche dei nodi
                                            net.AllineaNodi(false, new List<CdJunction>() { junctIn, junctOut });
                                            // Texts are redrawn only for the moved link and its
                                            // two junctions.
                                            net.DisegnaTesti(ns, netMan.Settings.NumDec, new List<CdJunction>() { junctIn, junctOut }, new List<CdLink>() { link });
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (ij != null && nomerete != "")   //nodo
                    {
                        // The junction name and its network are found the same way as for links.
                        string name = CdNet.GetElementName(ij);
                        CdNet net = netMan.Reti.FirstOrDefault(t => t.Nome == nomerete);
                        if (net != null)
                        {
                            NetSettings ns = netMan.NetworksSettings[net.Tipo];
                            CdJunction junc = net.Nodi.FirstOrDefault(t => t.Nome == name);
                            if (junc != null)
                            {
                                // A copy through the block reference interface, then code 10 asks
                                // for the insertion point.
                                IBlockRefIDMgd brCopy = (IBlockRefIDMgd)ij.GetCopiaAs(10002);
                                if (brCopy != null)
                                {
                                    CADDatoArrayMgd arr = new CADDatoArrayMgd();
                                    arr.Add(10);
                                    brCopy.GetDato(arr);
                                    Point3DMgd ins = arr[0].GetPunto();    //punto del blocco modificato
                                    // A junction counts as moved only if x or y changes by more
                                    // than 0.00001. A change of z alone is ignored here.
                                    if (Math.Abs(ins.x - junc.Ins.x) > 0.00001 || Math.Abs(ins.y - junc.Ins.y) > 0.00001)
                                    {
                                        // Plan position and elevation are split. An insertion at
                                        // (10, 5, 102.3) gives Ins = (10, 5, 0) and head elevation
                                        // Qt = 102.3.
                                        junc.Qt = ins.z;
                                        junc.Ins = ins;
                                        junc.Ins.z = 0;
                                        //ricalcola nodi e rami collegati
                                        net.UpdateJunction(junc, false, ns, netMan.Settings.NumDec, false, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Disposes the container created in InitializeComponent, which owns the image lists and
        /// context menus, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. sc_main splits a fixed 32 px title bar and the network tree from
        /// scRete, whose 34 px toolbar sits above the element tree and the data group split at 250
        /// px. The item order set here for cms_net and cms_reti is the index order the MouseDown
        /// handlers depend on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDPaletteReti));
            this.sc_main = new SplitContainer();
            this.sc_tree_up = new SplitContainer();
            this.toolStripUp = new ToolStrip();
            this.tsl_Title = new ToolStripLabel();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tvNet = new TreeView();
            this.IL_tvNet = new ImageList(this.components);
            this.scRete = new SplitContainer();
            this.toolStripAddEdit = new ToolStrip();
            this.tsl_topologia = new ToolStripLabel();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.sc_tree_down = new SplitContainer();
            this.tvJunkLink = new TreeView();
            this.cms_net = new ContextMenuStrip(this.components);
            this.IL_elem = new ImageList(this.components);
            this.gb_data = new GroupBox();
            this.lv_data = new ListView();
            this.dato = new ColumnHeader();
            this.valore = new ColumnHeader();
            this.cms_reti = new ContextMenuStrip(this.components);
            this.tsb_exit = new ToolStripButton();
            this.tsb_generalSettings = new ToolStripButton();
            this.tsb_other = new ToolStripSplitButton();
            this.tsmi_RamoDaPoly = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.tsmi_DividiRamoPunto = new ToolStripMenuItem();
            this.tsmi_DividiRamoVertici = new ToolStripMenuItem();
            this.tsmi_DividiRamoPasso = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.tsmi_RicalcolaQt = new ToolStripMenuItem();
            this.b_edit = new ToolStripButton();
            this.b_addJunc = new ToolStripButton();
            this.b_addLink = new ToolStripButton();
            this.tsb_tools = new ToolStripDropDownButton();
            this.tsmi_DisegnaTesti = new ToolStripMenuItem();
            this.tsmi_CancellaTesti = new ToolStripMenuItem();
            this.tsmi_ImpostaTesti = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.tsmi_excel = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.tsmi_imposta3D = new ToolStripMenuItem();
            this.tsmi_rete3D = new ToolStripMenuItem();
            this.tsmi_cancella3D = new ToolStripMenuItem();
            this.tsmi_zoom_nodo = new ToolStripMenuItem();
            this.tsmi_zoom_ramo = new ToolStripMenuItem();
            this.tsmi_ruotaNodi = new ToolStripMenuItem();
            this.tsmi_resetRuotaNodi = new ToolStripMenuItem();
            this.tsmi_multieditJunc = new ToolStripMenuItem();
            this.tsmi_multieditLink = new ToolStripMenuItem();
            this.cms_addRete = new ToolStripMenuItem();
            this.cms_On = new ToolStripMenuItem();
            this.cms_Off = new ToolStripMenuItem();
            this.cms_deleteRete = new ToolStripMenuItem();
            this.cms_impostazioni_rete = new ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.sc_main)).BeginInit();
            this.sc_main.Panel1.SuspendLayout();
            this.sc_main.Panel2.SuspendLayout();
            this.sc_main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sc_tree_up)).BeginInit();
            this.sc_tree_up.Panel1.SuspendLayout();
            this.sc_tree_up.Panel2.SuspendLayout();
            this.sc_tree_up.SuspendLayout();
            this.toolStripUp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scRete)).BeginInit();
            this.scRete.Panel1.SuspendLayout();
            this.scRete.Panel2.SuspendLayout();
            this.scRete.SuspendLayout();
            this.toolStripAddEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sc_tree_down)).BeginInit();
            this.sc_tree_down.Panel1.SuspendLayout();
            this.sc_tree_down.Panel2.SuspendLayout();
            this.sc_tree_down.SuspendLayout();
            this.cms_net.SuspendLayout();
            this.gb_data.SuspendLayout();
            this.cms_reti.SuspendLayout();
            this.SuspendLayout();
            // 
            // sc_main
            // 
            this.sc_main.Dock = DockStyle.Fill;
            this.sc_main.Location = new Point(0, 0);
            this.sc_main.Name = "sc_main";
            this.sc_main.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.sc_main.Panel1.Controls.Add(this.sc_tree_up);
            this.sc_main.Panel2.Controls.Add(this.scRete);
            this.sc_main.Size = new Size(300, 759);
            this.sc_main.SplitterDistance = 220;
            this.sc_main.TabIndex = 0;
            // 
            // sc_tree_up
            // 
            this.sc_tree_up.Dock = DockStyle.Fill;
            this.sc_tree_up.FixedPanel = FixedPanel.Panel1;
            this.sc_tree_up.IsSplitterFixed = true;
            this.sc_tree_up.Location = new Point(0, 0);
            this.sc_tree_up.Name = "sc_tree_up";
            this.sc_tree_up.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.sc_tree_up.Panel1.Controls.Add(this.toolStripUp);
            this.sc_tree_up.Panel2.Controls.Add(this.tvNet);
            this.sc_tree_up.Size = new Size(300, 220);
            this.sc_tree_up.SplitterDistance = 32;
            this.sc_tree_up.TabIndex = 0;
            // 
            // toolStripUp
            // 
            this.toolStripUp.BackColor = SystemColors.Control;
            this.toolStripUp.Dock = DockStyle.Fill;
            this.toolStripUp.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripUp.Items.AddRange(new ToolStripItem[] {
            this.tsl_Title,
            this.toolStripSeparator1,
            this.tsb_exit,
            this.tsb_generalSettings});
            this.toolStripUp.Location = new Point(0, 0);
            this.toolStripUp.Name = "toolStripUp";
            this.toolStripUp.Size = new Size(300, 32);
            this.toolStripUp.TabIndex = 0;
            this.toolStripUp.Text = "toolStrip1";
            // 
            // tsl_Title
            // 
            this.tsl_Title.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Bold);
            this.tsl_Title.Name = "tsl_Title";
            this.tsl_Title.Size = new Size(105, 29);
            this.tsl_Title.Text = "Reti tecnologiche";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 32);
            // 
            // tvNet
            // 
            this.tvNet.BackColor = SystemColors.Window;
            this.tvNet.Dock = DockStyle.Fill;
            this.tvNet.FullRowSelect = true;
            this.tvNet.HideSelection = false;
            this.tvNet.ImageIndex = 0;
            this.tvNet.ImageList = this.IL_tvNet;
            this.tvNet.Location = new Point(0, 0);
            this.tvNet.Name = "tvNet";
            this.tvNet.SelectedImageIndex = 0;
            this.tvNet.Size = new Size(300, 184);
            this.tvNet.TabIndex = 0;
            // 
            // IL_tvNet
            // 
            this.IL_tvNet.ImageStream = ((ImageListStreamer)(resources.GetObject("IL_tvNet.ImageStream")));
            this.IL_tvNet.TransparentColor = Color.Transparent;
            this.IL_tvNet.Images.SetKeyName(0, "net16.png");
            // 
            // scRete
            // 
            this.scRete.Dock = DockStyle.Fill;
            this.scRete.IsSplitterFixed = true;
            this.scRete.Location = new Point(0, 0);
            this.scRete.Name = "scRete";
            this.scRete.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.scRete.Panel1.Controls.Add(this.toolStripAddEdit);
            this.scRete.Panel2.Controls.Add(this.sc_tree_down);
            this.scRete.Size = new Size(300, 535);
            this.scRete.SplitterDistance = 34;
            this.scRete.TabIndex = 0;
            // 
            // toolStripAddEdit
            // 
            this.toolStripAddEdit.BackColor = SystemColors.Control;
            this.toolStripAddEdit.Dock = DockStyle.Fill;
            this.toolStripAddEdit.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripAddEdit.Items.AddRange(new ToolStripItem[] {
            this.tsb_other,
            this.b_edit,
            this.b_addJunc,
            this.b_addLink,
            this.tsl_topologia,
            this.tsb_tools,
            this.toolStripSeparator2});
            this.toolStripAddEdit.Location = new Point(0, 0);
            this.toolStripAddEdit.Name = "toolStripAddEdit";
            this.toolStripAddEdit.Size = new Size(300, 34);
            this.toolStripAddEdit.TabIndex = 0;
            // 
            // tsl_topologia
            // 
            this.tsl_topologia.Alignment = ToolStripItemAlignment.Right;
            this.tsl_topologia.Name = "tsl_topologia";
            this.tsl_topologia.Size = new Size(35, 31);
            this.tsl_topologia.Text = "topol";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 34);
            // 
            // sc_tree_down
            // 
            this.sc_tree_down.Dock = DockStyle.Fill;
            this.sc_tree_down.Location = new Point(0, 0);
            this.sc_tree_down.Name = "sc_tree_down";
            this.sc_tree_down.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.sc_tree_down.Panel1.Controls.Add(this.tvJunkLink);
            this.sc_tree_down.Panel2.Controls.Add(this.gb_data);
            this.sc_tree_down.Size = new Size(300, 497);
            this.sc_tree_down.SplitterDistance = 250;
            this.sc_tree_down.TabIndex = 1;
            // 
            // tvJunkLink
            // 
            this.tvJunkLink.BackColor = SystemColors.Window;
            this.tvJunkLink.ContextMenuStrip = this.cms_net;
            this.tvJunkLink.Dock = DockStyle.Fill;
            this.tvJunkLink.HideSelection = false;
            this.tvJunkLink.ImageIndex = 0;
            this.tvJunkLink.ImageList = this.IL_elem;
            this.tvJunkLink.Location = new Point(0, 0);
            this.tvJunkLink.Name = "tvJunkLink";
            this.tvJunkLink.SelectedImageIndex = 0;
            this.tvJunkLink.Size = new Size(300, 250);
            this.tvJunkLink.TabIndex = 0;
            // 
            // cms_net
            // 
            this.cms_net.Items.AddRange(new ToolStripItem[] {
            this.tsmi_zoom_nodo,
            this.tsmi_zoom_ramo,
            this.tsmi_ruotaNodi,
            this.tsmi_resetRuotaNodi,
            this.tsmi_multieditJunc,
            this.tsmi_multieditLink});
            this.cms_net.Name = "cms_net";
            this.cms_net.Size = new Size(182, 136);
            // 
            // IL_elem
            // 
            this.IL_elem.ImageStream = ((ImageListStreamer)(resources.GetObject("IL_elem.ImageStream")));
            this.IL_elem.TransparentColor = Color.Transparent;
            this.IL_elem.Images.SetKeyName(0, "net16.png");
            this.IL_elem.Images.SetKeyName(1, "junc16.png");
            this.IL_elem.Images.SetKeyName(2, "link16.png");
            // 
            // gb_data
            // 
            this.gb_data.Controls.Add(this.lv_data);
            this.gb_data.Dock = DockStyle.Fill;
            this.gb_data.Location = new Point(0, 0);
            this.gb_data.Name = "gb_data";
            this.gb_data.Size = new Size(300, 243);
            this.gb_data.TabIndex = 0;
            this.gb_data.TabStop = false;
            this.gb_data.Text = "data";
            // 
            // lv_data
            // 
            this.lv_data.Columns.AddRange(new ColumnHeader[] {
            this.dato,
            this.valore});
            this.lv_data.Dock = DockStyle.Fill;
            this.lv_data.FullRowSelect = true;
            this.lv_data.HeaderStyle = ColumnHeaderStyle.None;
            this.lv_data.HideSelection = false;
            this.lv_data.Location = new Point(3, 16);
            this.lv_data.MultiSelect = false;
            this.lv_data.Name = "lv_data";
            this.lv_data.ShowItemToolTips = true;
            this.lv_data.Size = new Size(294, 224);
            this.lv_data.TabIndex = 0;
            this.lv_data.UseCompatibleStateImageBehavior = false;
            this.lv_data.View = System.Windows.Forms.View.Details;
            // 
            // dato
            // 
            this.dato.Text = "Dato";
            this.dato.Width = 200;
            // 
            // valore
            // 
            this.valore.Text = "Valore";
            this.valore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // cms_reti
            // 
            this.cms_reti.Items.AddRange(new ToolStripItem[] {
            this.cms_addRete,
            this.cms_On,
            this.cms_Off,
            this.cms_deleteRete,
            this.cms_impostazioni_rete});
            this.cms_reti.Name = "cms_reti";
            this.cms_reti.Size = new Size(150, 114);
            // 
            // tsb_exit
            // 
            this.tsb_exit.Alignment = ToolStripItemAlignment.Right;
            this.tsb_exit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsb_exit.Image = ((System.Drawing.Image)(resources.GetObject("tsb_exit.Image")));
            this.tsb_exit.ImageTransparentColor = Color.Magenta;
            this.tsb_exit.Name = "tsb_exit";
            this.tsb_exit.Size = new Size(23, 29);
            this.tsb_exit.Text = "toolStripButton1";
            // 
            // tsb_generalSettings
            // 
            this.tsb_generalSettings.Image = Properties.Resources.settings;
            this.tsb_generalSettings.ImageTransparentColor = Color.Magenta;
            this.tsb_generalSettings.Name = "tsb_generalSettings";
            this.tsb_generalSettings.Size = new Size(95, 29);
            this.tsb_generalSettings.Text = "Impostazioni";
            // 
            // tsb_other
            // 
            this.tsb_other.Alignment = ToolStripItemAlignment.Right;
            this.tsb_other.AutoSize = false;
            this.tsb_other.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsb_other.DropDownButtonWidth = 20;
            this.tsb_other.DropDownItems.AddRange(new ToolStripItem[] {
            this.tsmi_RamoDaPoly,
            this.toolStripSeparator5,
            this.tsmi_DividiRamoPunto,
            this.tsmi_DividiRamoVertici,
            this.tsmi_DividiRamoPasso,
            this.toolStripSeparator6,
            this.tsmi_RicalcolaQt});
            this.tsb_other.Image = ((System.Drawing.Image)(resources.GetObject("tsb_other.Image")));
            this.tsb_other.ImageTransparentColor = Color.Magenta;
            this.tsb_other.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.tsb_other.Name = "tsb_other";
            this.tsb_other.Size = new Size(12, 31);
            // 
            // tsmi_RamoDaPoly
            // 
            this.tsmi_RamoDaPoly.Image = Properties.Resources.link_da_poly16;
            this.tsmi_RamoDaPoly.Name = "tsmi_RamoDaPoly";
            this.tsmi_RamoDaPoly.Size = new Size(210, 22);
            this.tsmi_RamoDaPoly.Text = "Ramo da polilinea";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(207, 6);
            // 
            // tsmi_DividiRamoPunto
            // 
            this.tsmi_DividiRamoPunto.Image = Properties.Resources.link_cut16;
            this.tsmi_DividiRamoPunto.Name = "tsmi_DividiRamoPunto";
            this.tsmi_DividiRamoPunto.Size = new Size(210, 22);
            this.tsmi_DividiRamoPunto.Text = "Dividi ramo su punto";
            // 
            // tsmi_DividiRamoVertici
            // 
            this.tsmi_DividiRamoVertici.Image = Properties.Resources.link_cutV16;
            this.tsmi_DividiRamoVertici.Name = "tsmi_DividiRamoVertici";
            this.tsmi_DividiRamoVertici.Size = new Size(210, 22);
            this.tsmi_DividiRamoVertici.Text = "Dividi ramo sui vertici";
            // 
            // tsmi_DividiRamoPasso
            // 
            this.tsmi_DividiRamoPasso.Image = Properties.Resources.link_cutP16;
            this.tsmi_DividiRamoPasso.Name = "tsmi_DividiRamoPasso";
            this.tsmi_DividiRamoPasso.Size = new Size(210, 22);
            this.tsmi_DividiRamoPasso.Text = "Dividi ramo a passo";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(207, 6);
            // 
            // tsmi_RicalcolaQt
            // 
            this.tsmi_RicalcolaQt.Image = Properties.Resources.RicalcolaQt;
            this.tsmi_RicalcolaQt.Name = "tsmi_RicalcolaQt";
            this.tsmi_RicalcolaQt.Size = new Size(210, 22);
            this.tsmi_RicalcolaQt.Text = "Ricalcola quote testa nodi";
            // 
            // b_edit
            // 
            this.b_edit.Alignment = ToolStripItemAlignment.Right;
            this.b_edit.AutoSize = false;
            this.b_edit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.b_edit.Image = Properties.Resources.edit;
            this.b_edit.ImageScaling = ToolStripItemImageScaling.None;
            this.b_edit.ImageTransparentColor = Color.Magenta;
            this.b_edit.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.b_edit.Name = "b_edit";
            this.b_edit.Size = new Size(30, 30);
            this.b_edit.Text = "Edita";
            this.b_edit.ToolTipText = "Edita elemento";
            // 
            // b_addJunc
            // 
            this.b_addJunc.Alignment = ToolStripItemAlignment.Right;
            this.b_addJunc.AutoSize = false;
            this.b_addJunc.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.b_addJunc.Image = Properties.Resources.junc;
            this.b_addJunc.ImageScaling = ToolStripItemImageScaling.None;
            this.b_addJunc.ImageTransparentColor = Color.Magenta;
            this.b_addJunc.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.b_addJunc.Name = "b_addJunc";
            this.b_addJunc.Size = new Size(30, 30);
            this.b_addJunc.Text = "Nodo";
            this.b_addJunc.ToolTipText = "Aggiungi Nodo";
            // 
            // b_addLink
            // 
            this.b_addLink.Alignment = ToolStripItemAlignment.Right;
            this.b_addLink.AutoSize = false;
            this.b_addLink.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.b_addLink.Image = ((System.Drawing.Image)(resources.GetObject("b_addLink.Image")));
            this.b_addLink.ImageScaling = ToolStripItemImageScaling.None;
            this.b_addLink.ImageTransparentColor = Color.Magenta;
            this.b_addLink.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.b_addLink.Name = "b_addLink";
            this.b_addLink.Size = new Size(30, 30);
            this.b_addLink.Text = "Ramo";
            this.b_addLink.ToolTipText = "Aggiungi Ramo";
            // 
            // tsb_tools
            // 
            this.tsb_tools.AutoSize = false;
            this.tsb_tools.DropDownItems.AddRange(new ToolStripItem[] {
            this.tsmi_DisegnaTesti,
            this.tsmi_CancellaTesti,
            this.tsmi_ImpostaTesti,
            this.toolStripSeparator3,
            this.tsmi_excel,
            this.toolStripSeparator4,
            this.tsmi_imposta3D,
            this.tsmi_rete3D,
            this.tsmi_cancella3D});
            this.tsb_tools.Image = Properties.Resources.tools;
            this.tsb_tools.ImageScaling = ToolStripItemImageScaling.None;
            this.tsb_tools.ImageTransparentColor = Color.Magenta;
            this.tsb_tools.Name = "tsb_tools";
            this.tsb_tools.Size = new Size(96, 30);
            this.tsb_tools.Text = "Strumenti";
            // 
            // tsmi_DisegnaTesti
            // 
            this.tsmi_DisegnaTesti.Image = Properties.Resources.text16;
            this.tsmi_DisegnaTesti.Name = "tsmi_DisegnaTesti";
            this.tsmi_DisegnaTesti.Size = new Size(197, 22);
            this.tsmi_DisegnaTesti.Text = "Disegna Testi";
            // 
            // tsmi_CancellaTesti
            // 
            this.tsmi_CancellaTesti.Image = Properties.Resources.textDelete16;
            this.tsmi_CancellaTesti.Name = "tsmi_CancellaTesti";
            this.tsmi_CancellaTesti.Size = new Size(197, 22);
            this.tsmi_CancellaTesti.Text = "Cancella Testi";
            // 
            // tsmi_ImpostaTesti
            // 
            this.tsmi_ImpostaTesti.Image = Properties.Resources.textSettings16;
            this.tsmi_ImpostaTesti.Name = "tsmi_ImpostaTesti";
            this.tsmi_ImpostaTesti.Size = new Size(197, 22);
            this.tsmi_ImpostaTesti.Text = "Imposta Testi";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(194, 6);
            // 
            // tsmi_excel
            // 
            this.tsmi_excel.Image = Properties.Resources.excel16;
            this.tsmi_excel.Name = "tsmi_excel";
            this.tsmi_excel.Size = new Size(197, 22);
            this.tsmi_excel.Text = "Esporta abaco in EXCEL";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(194, 6);
            // 
            // tsmi_imposta3D
            // 
            this.tsmi_imposta3D.Image = Properties.Resources._3d;
            this.tsmi_imposta3D.Name = "tsmi_imposta3D";
            this.tsmi_imposta3D.Size = new Size(197, 22);
            this.tsmi_imposta3D.Text = "Imposta Rete 3D";
            // 
            // tsmi_rete3D
            // 
            this.tsmi_rete3D.Image = Properties.Resources.draw3D_16;
            this.tsmi_rete3D.Name = "tsmi_rete3D";
            this.tsmi_rete3D.Size = new Size(197, 22);
            this.tsmi_rete3D.Text = "Disegna Rete 3D";
            // 
            // tsmi_cancella3D
            // 
            this.tsmi_cancella3D.Image = Properties.Resources.erase3D_16;
            this.tsmi_cancella3D.Name = "tsmi_cancella3D";
            this.tsmi_cancella3D.Size = new Size(197, 22);
            this.tsmi_cancella3D.Text = "Cancella Rete 3D";
            // 
            // tsmi_zoom_nodo
            // 
            this.tsmi_zoom_nodo.Image = Properties.Resources.zoom;
            this.tsmi_zoom_nodo.Name = "tsmi_zoom_nodo";
            this.tsmi_zoom_nodo.Size = new Size(181, 22);
            this.tsmi_zoom_nodo.Text = "Individua nodo";
            // 
            // tsmi_zoom_ramo
            // 
            this.tsmi_zoom_ramo.Image = Properties.Resources.zoom;
            this.tsmi_zoom_ramo.Name = "tsmi_zoom_ramo";
            this.tsmi_zoom_ramo.Size = new Size(181, 22);
            this.tsmi_zoom_ramo.Text = "Individua ramo";
            // 
            // tsmi_ruotaNodi
            // 
            this.tsmi_ruotaNodi.Image = Properties.Resources.rotation;
            this.tsmi_ruotaNodi.Name = "tsmi_ruotaNodi";
            this.tsmi_ruotaNodi.Size = new Size(181, 22);
            this.tsmi_ruotaNodi.Text = "Allinea nodi ai rami";
            // 
            // tsmi_resetRuotaNodi
            // 
            this.tsmi_resetRuotaNodi.Image = Properties.Resources.reset;
            this.tsmi_resetRuotaNodi.Name = "tsmi_resetRuotaNodi";
            this.tsmi_resetRuotaNodi.Size = new Size(181, 22);
            this.tsmi_resetRuotaNodi.Text = "Reset rotazione nodi";
            // 
            // tsmi_multieditJunc
            // 
            this.tsmi_multieditJunc.Image = Properties.Resources.junc;
            this.tsmi_multieditJunc.Name = "tsmi_multieditJunc";
            this.tsmi_multieditJunc.Size = new Size(181, 22);
            this.tsmi_multieditJunc.Text = "Modifica gruppo";
            // 
            // tsmi_multieditLink
            // 
            this.tsmi_multieditLink.Image = ((System.Drawing.Image)(resources.GetObject("tsmi_multieditLink.Image")));
            this.tsmi_multieditLink.Name = "tsmi_multieditLink";
            this.tsmi_multieditLink.Size = new Size(181, 22);
            this.tsmi_multieditLink.Text = "Modifica gruppo";
            // 
            // cms_addRete
            // 
            this.cms_addRete.Image = ((System.Drawing.Image)(resources.GetObject("cms_addRete.Image")));
            this.cms_addRete.Name = "cms_addRete";
            this.cms_addRete.Size = new Size(149, 22);
            this.cms_addRete.Text = "Aggiungi Rete";
            // 
            // cms_On
            // 
            this.cms_On.Image = Properties.Resources.switch_on;
            this.cms_On.Name = "cms_On";
            this.cms_On.Size = new Size(149, 22);
            this.cms_On.Text = "Accendi";
            // 
            // cms_Off
            // 
            this.cms_Off.Image = Properties.Resources.switch_off;
            this.cms_Off.Name = "cms_Off";
            this.cms_Off.Size = new Size(149, 22);
            this.cms_Off.Text = "Spegni";
            // 
            // cms_deleteRete
            // 
            this.cms_deleteRete.Image = ((System.Drawing.Image)(resources.GetObject("cms_deleteRete.Image")));
            this.cms_deleteRete.Name = "cms_deleteRete";
            this.cms_deleteRete.Size = new Size(149, 22);
            this.cms_deleteRete.Text = "Elimina Rete";
            // 
            // cms_impostazioni_rete
            // 
            this.cms_impostazioni_rete.Image = Properties.Resources.settings;
            this.cms_impostazioni_rete.Name = "cms_impostazioni_rete";
            this.cms_impostazioni_rete.Size = new Size(149, 22);
            this.cms_impostazioni_rete.Text = "Impostazioni";
            // 
            // CDPaletteReti
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.sc_main);
            this.Name = "CDPaletteReti";
            this.Size = new Size(300, 759);
            this.sc_main.Panel1.ResumeLayout(false);
            this.sc_main.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sc_main)).EndInit();
            this.sc_main.ResumeLayout(false);
            this.sc_tree_up.Panel1.ResumeLayout(false);
            this.sc_tree_up.Panel1.PerformLayout();
            this.sc_tree_up.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sc_tree_up)).EndInit();
            this.sc_tree_up.ResumeLayout(false);
            this.toolStripUp.ResumeLayout(false);
            this.toolStripUp.PerformLayout();
            this.scRete.Panel1.ResumeLayout(false);
            this.scRete.Panel1.PerformLayout();
            this.scRete.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scRete)).EndInit();
            this.scRete.ResumeLayout(false);
            this.toolStripAddEdit.ResumeLayout(false);
            this.toolStripAddEdit.PerformLayout();
            this.sc_tree_down.Panel1.ResumeLayout(false);
            this.sc_tree_down.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sc_tree_down)).EndInit();
            this.sc_tree_down.ResumeLayout(false);
            this.cms_net.ResumeLayout(false);
            this.gb_data.ResumeLayout(false);
            this.cms_reti.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
