using System.Drawing;
using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Disegno della barra del titolo della palette: senza bordo, pulsanti sul colore di sfondo.
    /// </summary>
    public class MyRenderer2 : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            if (!e.Item.Selected)
            {
                using (SolidBrush b = new SolidBrush(CDPaletteCommand.BgColor))
                    e.Graphics.FillRectangle(b, new Rectangle(Point.Empty, e.Item.Size));
            }
            else
                base.OnRenderButtonBackground(e);
        }
    }
}
