using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    // DA COMPLETARE (issue 5).
    public class FormContext : Form
    {
        public CDPaletteReti cdpr;

        public FormContext(CdJunction junc, CdLink link, int numDec, TranslationManager diz) { throw new System.NotImplementedException(); }
    }
}
