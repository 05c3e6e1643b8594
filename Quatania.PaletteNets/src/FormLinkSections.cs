/*
 * Lets the user pick a user section from a tree with three levels. Under the root sits one node
 * per category, tagged with its LinkSection. Each category holds its elements, tagged with their
 * LinkSectionElement, and a last node stands for no section. The choice is committed only in
 * FormClosing on an OK result, which sets Section, SectionElement and SezUtente; a double-click
 * just requests OK and lets that check decide.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    public partial class FormLinkSections : Form
    {
        private TranslationManager diz;
        private CdNetManager netman;
        public LinkSection Section { get; set; }
        public LinkSectionElement SectionElement { get; set; }
        /// <summary>
        /// Names the chosen element as section path and element name joined by '|', the same key
        /// Init compares to preselect a node.
        /// </summary>
        public string SezUtente { get; set; } = "";
        TreeNode root, selectedNode;
        public FormLinkSections(TranslationManager _diz, CdNetManager _netman, string _sezUtente)
        {
            this.InitializeComponent();
            diz = _diz;
            netman = _netman;
            SezUtente = _sezUtente;
            this.StartPosition = FormStartPosition.Manual;
            this.FormBorderStyle = FormBorderStyle.None;
            this.FormClosing += FormLinkSections_FormClosing;
            tv_sec.NodeMouseDoubleClick += Tv_sec_NodeMouseDoubleClick;
            Init();
        }

        /// <summary>
        /// A double-click on the root or a category also asks to close, but FormClosing cancels it,
        /// so the form stays open.
        /// </summary>
        private void Tv_sec_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void FormLinkSections_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                // The root is not a valid choice, so closing is cancelled.
                if (tv_sec.SelectedNode == root)
                {
                    e.Cancel = true;
                    return;
                }
                // Direct children of root are categories or the no-section node. Only the latter
                // lets the form close, and it clears all three results.
                if (tv_sec.SelectedNode.Parent == root)
                {
                    if(tv_sec.SelectedNode.Text == diz.TrMsg("Nessuna"))
                    {
                        SezUtente = "";
                        Section = null;
                        SectionElement = null;
                        return;
                    }
                    e.Cancel = true;
                    return;
                }
                // At this depth the parent is a category whose Tag holds the LinkSection, while
                // the node itself holds the element.
                LinkSection sec= tv_sec.SelectedNode.Parent.Tag as LinkSection;
                LinkSectionElement el = tv_sec.SelectedNode.Tag as LinkSectionElement;
                if(sec!=null && el != null)
                {
                    SezUtente = sec.Path + "|" + el.Nome;
                    Section = sec;
                    SectionElement = el;
                }
            }
        }

        public  void Init()
        {
             root = tv_sec.Nodes.Add("root", diz.TrMsg("SEZIONI UTENTE"), -1, -1);
             // The last element whose key matches SezUtente becomes selectedNode.
             foreach (string cat in netman.LinkSections.Keys)
             {
                    TreeNode catNode = root.Nodes.Add("category", cat, -1, -1);
                    catNode.Tag = netman.LinkSections[cat];
                    LinkSection sections = netman.LinkSections[cat];
                    foreach (LinkSectionElement sec in sections.Sections)
                    {
                        TreeNode secNode = catNode.Nodes.Add(sections.Path + "|" + sec.Nome, sec.Nome, -1, -1);
                        secNode.Tag = sec;
                        if (SezUtente == sections.Path + "|" + sec.Nome)
                        {
                            selectedNode = secNode;
                        }
                    }
             }
            // Added after every category, so it is the last entry under root.
            root.Nodes.Add("None", diz.TrMsg("Nessuna"), -1, -1);
            // Without a preselected element the root is expanded to list the categories.
            if(selectedNode != null)
            {
                tv_sec.SelectedNode = selectedNode;
            }
            else
            {
                 root.Expand();
            }
            Color bgcol = CDPaletteCommand.BgColor3;
            Color frcol = Color.Black;
            this.BackColor = bgcol;
            this.ForeColor = frcol;
            splitContainer1.BackColor = bgcol;
            splitContainer1.ForeColor = frcol;
            tv_sec.BackColor = bgcol;
            tv_sec.ForeColor = frcol;
            b_ok.BackColor = bgcol;
            b_cancel.BackColor = bgcol;
        }
    }
}
