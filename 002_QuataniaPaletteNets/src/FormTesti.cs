using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    // DA COMPLETARE (issue 6).
    public class FormTesti : Form
    {
        public FormTesti(TranslationManager diz, NetSettings ns) { throw new System.NotImplementedException(); }
    }
}
