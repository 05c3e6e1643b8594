using System.Windows.Forms;

namespace Quatania.PaletteNets
{
    public partial class FormImposta3D : Form
    {
        private TranslationManager diz;
        private NetSettings ns;
        public FormImposta3D(TranslationManager _diz, NetSettings _ns)
        {
            this.InitializeComponent();
            diz = _diz;
            ns = _ns;
            this.BackColor = CDPaletteCommand.BgColor3;
            this.ForeColor = CDPaletteCommand.FgColor;
            b_ok.BackColor = b_cancel.BackColor = CDPaletteCommand.BtColor;
            this.FormClosing += FormImposta3D_FormClosing;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.StartPosition = FormStartPosition.Manual;
            ck_RamiAsse.Checked = ns.NET3D_ExtendLink;
            tb_CutOnFitting.Text = ns.NET3D_CutDistOnFitting.ToString();
            // The title and every control's Text are used as Italian lookup keys.
            this.Text = diz.TrMsg(this.Text);
            TranslateForm.Translate(this.Controls,diz);
        }

        /// <summary>
        /// This runs on every close; only OK is checked and written to ns, Cancel leaves ns as it was.
        /// Text that doesn't parse keeps the form open. Parsing and the initial ToString both use
        /// the current culture, so the separator matches, e.g. 0,5 under Italian settings.
        /// </summary>
        private void FormImposta3D_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
                return;
            double d=0.0;
            if(!double.TryParse(tb_CutOnFitting.Text, out d))
            {
                e.Cancel = true;
                MessageBox.Show(null, diz.TrMsg("Inserire un valore valido per l'arretramento!"), "CIVIL Design");
                return;
            }
            ns.NET3D_ExtendLink = ck_RamiAsse.Checked;
            ns.NET3D_CutDistOnFitting = d;
        }
    }
}
