namespace Quatania.PaletteNets
{
    // DA COMPLETARE (issue 6).
    public class ExcelManager
    {
        public ExcelManager(CdNetManager netMan, CdNet net, TranslationManager diz) { throw new System.NotImplementedException(); }
        public void Export() { throw new System.NotImplementedException(); }
    }
}
