/*
 * Replaces, in place, the visible text of WinForms controls and tool strip items with the result
 * of TranslationManager.TrMsg.
 */
using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    public static class TranslateForm
    {
        public static void Translate(Control.ControlCollection controls, TranslationManager diz)
        {
            // Recurses into each child collection, so controls nested at any depth are translated.
            foreach(Control c in controls)
            {
                c.Text = diz.TrMsg(c.Text);
                Translate(c.Controls, diz);
            }
        }
        public static void Translate(ContextMenuStrip cms, TranslationManager diz)
        {
            // Only top-level items are translated; their sub-items are not visited.
            foreach(ToolStripItem t in cms.Items)
            {
                t.Text = diz.TrMsg(t.Text);
            }
        }
        public static void Translate(ToolStrip ts, TranslationManager diz)
        {
            foreach(ToolStripItem ti  in ts.Items)
            {
                // Separators carry no text.
                if (ti is ToolStripSeparator)
                    continue;
                ti.Text = diz.TrMsg(ti.Text);
                ti.ToolTipText = diz.TrMsg(ti.ToolTipText);

                // Drop-down and split buttons get their first level of DropDownItems translated;
                // deeper menus are not visited.
                if (ti is ToolStripDropDownButton)
                {
                    foreach (ToolStripItem toolStripItem in ((ToolStripDropDownButton)ti).DropDownItems)
                    {
                        toolStripItem.Text = diz.TrMsg(toolStripItem.Text);
                    }
                }
                else if (ti is ToolStripSplitButton)
                {
                    foreach (ToolStripItem toolStripItem in ((ToolStripSplitButton)ti).DropDownItems)
                    {
                        toolStripItem.Text = diz.TrMsg(toolStripItem.Text);
                    }
                }
            }
        }
    }
}
