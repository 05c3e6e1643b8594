/*
 * A borderless picker for one path element of a fitting. The tree holds one node per fitting under
 * a root node. Selecting a fitting fills the list with its element names and shows its image. The
 * chosen path is left in SelectedPath for the caller. The handlers are attached before Init runs,
 * so the selections Init makes already go through Tv_AfterSelect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    public partial class FormFitting : Form
    {
        private TranslationManager diz;
        private List<Fitting> fittings;
        private TreeNode rootNode;
        private bool isDark = true;
        /// <summary>
        /// Keeps the path passed in until a choice replaces it. Escape clears it to an empty
        /// string, and the cancel button leaves it unchanged.
        /// </summary>
        public string SelectedPath { get; set; } = "";
        public FormFitting(TranslationManager _diz, List<Fitting> _fittings, bool dark, string _selectedPath)
        {
            this.InitializeComponent();
            diz = _diz;
            fittings = _fittings;
            isDark = dark;
            SelectedPath = _selectedPath;
            // These colours form the light scheme; Init replaces them when dark is true.
            tv.BackColor = CDPaletteCommand.BgColor3;
            lbox.BackColor = CDPaletteCommand.BgColor3;
            pbox.BackColor = CDPaletteCommand.BgColor3;
            b_ok.BackColor = b_cancel.BackColor = CDPaletteCommand.BtColor;
            this.StartPosition = FormStartPosition.Manual;
            tv.AfterSelect += new TreeViewEventHandler(this.Tv_AfterSelect);
            tv.KeyDown += FormFitting_KeyDown;
            lbox.KeyDown += FormFitting_KeyDown;
            lbox.MouseDoubleClick += Lbox_MouseDoubleClick;
            b_ok.Click += B_ok_Click;
            b_cancel.Click += B_cancel_Click;
            Init();
        }
        private void B_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void B_ok_Click(object sender, EventArgs e)
        {
            // A choice counts only when a fitting node is selected and the index lies inside its
            // PathElements; otherwise SelectedPath keeps its value, though the button's
            // DialogResult still returns OK.
            int index = lbox.SelectedIndex;
            Fitting fitting = tv.SelectedNode?.Tag as Fitting;
            if (fitting != null && index >= 0 && index < fitting.PathElements.Count)
            {
                SelectedPath =  fitting.PathElements[index];
            }
            this.Close();
        }
        private void Lbox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // IndexFromPoint gives -1 for a click below the last item, so only a double-click on a
            // real entry picks it.
            int index = lbox.IndexFromPoint(e.Location);
            if(index!=-1)
            {
                Fitting fitting = tv.SelectedNode.Tag as Fitting;
                SelectedPath = fitting.PathElements[index];
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void FormFitting_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode==Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                SelectedPath = "";
                this.Close();
            }
        }
        private void Tv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Detaching first leaves the list empty for the root node and for nodes without a
            // fitting.
            lbox.DataSource = null;
            if (e.Node == rootNode)
            {
                pbox.Image = null;
                return;
            }
            Fitting fitting = e.Node.Tag as Fitting;
            if(fitting!=null)
            {
                if(fitting.PathImage!="")
                { 
                    // The previous image is disposed before the next is loaded, so switching
                    // fittings does not keep earlier bitmaps alive.
                    this.pbox.Image?.Dispose();
                    this.pbox.Image = Image.FromFile(fitting.PathImage);
                }
                else
                {
                    this.pbox.Image = null;
                }
                lbox.DataSource = fitting.GetElementsNames();
                // Highlights the element equal to SelectedPath, so an earlier choice shows on
                // reopening; no match leaves the default selection.
                if (SelectedPath != "")
                {
                   int ind= fitting.PathElements.FindIndex(t => t == SelectedPath);
                    if (ind >= 0)
                    {
                        lbox.SelectedIndex = ind;
                    }
                }
            }
        }
        private void Init()
        {
            // Nodes are added in the same order as fittings, which lets the index i below map a
            // fitting to rootNode.Nodes[i].
            rootNode = this.tv.Nodes.Add("root", diz.TrMsg("Raccordi"), -1, -1);
            foreach (Fitting fit in fittings)
            {
                TreeNode node = rootNode.Nodes.Add(fit.GetCategory());
                node.Tag = fit;
            }
            rootNode.Expand();
            tv.SelectedNode = rootNode;
            if (isDark)
            {
                Color bgcol = System.Drawing.Color.FromArgb(64, 64, 64);
                Color frcol = System.Drawing.Color.WhiteSmoke;
                splitContainer1.BackColor = bgcol;
                splitContainer2.BackColor = bgcol;
                tv.BackColor = bgcol;
                lbox.BackColor = bgcol;
                pbox.BackColor = bgcol;
                tv.ForeColor = frcol;
                lbox.ForeColor = frcol;
            }
            // Selects the fitting whose PathElements contains SelectedPath. When several contain
            // it, the last one wins because each match overwrites the selection. With no match the
            // root stays selected.
            if (SelectedPath != null)
            {
                int i = 0;
                fittings.ForEach(t =>
                {
                    if (t.PathElements.FindIndex(u => u == SelectedPath) >= 0)
                    {
                        tv.SelectedNode = rootNode.Nodes[i];
                    }
                    i++;
                });
            }
        }
    }
}
