using System.Drawing;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDPalette;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Comando che apre la palette delle reti tecnologiche e la registra presso il CAD come osservatore
    /// delle modifiche; colori e finestra principale per le form.
    /// </summary>
    public static class CDPaletteCommand
    {
        public static Color BgColor { get; } = Color.FromArgb(59, 68, 83);
        public static Color BgColor3 { get; } = Color.FromArgb(236, 239, 244);
        public static Color FgColor { get; } = Color.Black;
        public static Color BtColor { get; } = Color.FromArgb(214, 219, 233);

        private static CDPaletteSet ps;
        private static CDPaletteReti palette;

        /// <summary>
        /// Apre la palette; se è già aperta la mostra soltanto.
        /// </summary>
        [CommandMethod("CDRETI")]
        public static void ApriPalette()
        {
            if (palette != null && palette.Parent != null)
            {
                ps.Visible = true;
                return;
            }
            TranslationManager diz = new TranslationManager();
            diz.CreateDictionary();
            Document dwg = AcadApp.DocumentManager.MdiActiveDocument;
            IGeneralUtilsMgd gu = CADFactory.GetGeneralUtils();
            // la palette tolta non segue più le modifiche del disegno
            if (palette != null)
                gu.RemoveUpdateObserver(palette);
            palette = new CDPaletteReti(diz, dwg, true);
            ps = new CDPaletteSet(palette.PaletteName);
            ps.Add(palette.PaletteName, palette);
            palette.PaletteSet = ps;
            ps.Visible = true;
            // il CAD avvisa la palette delle modifiche dell'utente agli elementi delle reti (Update)
            gu.AddUpdateObserver(palette, CdNetManager.APP_NETWORKS);
        }

        // Il programma ospite qui non ha una finestra principale da abilitare o attivare.
        public static void EnableMainWindow(bool enable) { }
        public static void SetActiveMainWindow() { }
        public static void SetFocusMainWindow() { }

        /// <summary>
        /// Cartella dello scenario (materiali) nella cartella del prodotto.
        /// </summary>
        public static string GetScenarioFolder()
        {
            return Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath() + "Scenario" + System.IO.Path.DirectorySeparatorChar;
        }
    }
}
