using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Disegno della barra degli strumenti della palette, senza il bordo.
    /// </summary>
    public class MyRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
