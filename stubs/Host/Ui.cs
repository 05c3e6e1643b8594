// Part of the host stand-in: what a user does with the mouse on the plug-ins' modeless windows
// (palettes), typed as command lines: CLICK a button or menu item, pick a NODE of a tree, SHOW
// what the windows list.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace CadHost
{
    public static class Ui
    {
        /// <summary>Esegue un comando di interfaccia; false se il nome non è uno di questi.</summary>
        public static bool Run(string cmd, string arg)
        {
            if (cmd == "CLICK")
                Click(arg);
            else if (cmd == "NODE")
                Node(arg);
            else if (cmd == "SHOW")
                Show();
            else
                return false;
            return true;
        }

        private static IEnumerable<Control> Windows()
        {
            return Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.Modal).ToList();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            yield return parent;
            foreach (Control c in parent.Controls)
                foreach (Control cc in All(c))
                    yield return cc;
        }

        // Un pulsante o una voce di menu: per nome del controllo, o per nome del campo che la contiene.
        private static object Find(string name)
        {
            foreach (Control c in Windows().SelectMany(All))
            {
                if (c.Name == name)
                    return c;
                FieldInfo f = c.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null && f.DeclaringType.Assembly != typeof(Control).Assembly)
                    return f.GetValue(c);
            }
            return null;
        }

        private static void Click(string name)
        {
            object o = Find(name);
            MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            if (o is ToolStripItem)
            {
                ToolStripItem item = (ToolStripItem)o;
                typeof(ToolStripItem).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, new object[] { left });
                item.PerformClick();
            }
            else if (o is Button)
                ((Button)o).PerformClick();
            else if (o is Control)
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0) });
            else
                Host.Out.WriteLine("Controllo non trovato: " + name);
        }

        // NODE <albero> <percorso>: seleziona il nodo il cui percorso (testi separati da '/') finisce così.
        private static void Node(string arg)
        {
            string[] w = arg.Split(new[] { ' ' }, 2);
            TreeView tv = Find(w[0]) as TreeView;
            TreeNode n = tv == null || w.Length < 2 ? null : FindNode(tv, w[1]);
            if (n == null)
                Host.Out.WriteLine("Nodo non trovato: " + arg);
            else
                tv.SelectedNode = n;
        }

        /// <summary>Il primo nodo il cui percorso di testi, separati da '/', finisce con quello dato.</summary>
        internal static TreeNode FindNode(TreeView tv, string path)
        {
            return Nodes(tv.Nodes).FirstOrDefault(x => ("/" + x.FullPath.Replace(tv.PathSeparator, "/")).EndsWith("/" + path));
        }

        internal static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode nn in Nodes(n.Nodes))
                    yield return nn;
            }
        }

        private static void Show()
        {
            foreach (Control c in Windows().SelectMany(All).Where(c => c.Visible))
            {
                if (c is TreeView)
                    foreach (TreeNode n in Nodes(((TreeView)c).Nodes))
                        Host.Out.WriteLine(c.Name + ": " + new string(' ', 2 * n.Level) + n.Text + (n.IsSelected ? "  <" : ""));
                else if (c is ListView)
                    foreach (ListViewItem i in ((ListView)c).Items)
                        Host.Out.WriteLine(c.Name + ": " + string.Join(" = ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text)));
            }
        }
    }
}
