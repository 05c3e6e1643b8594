namespace Quatania.PaletteNets
{
    // DA COMPLETARE (issue 6).
    public class Net3DManager
    {
        public Net3DManager(TranslationManager diz, CdNet net, CdNetManager netMan) { throw new System.NotImplementedException(); }
        public void Delete3DNet(bool arg1, bool arg2, bool arg3) { throw new System.NotImplementedException(); }
        public int Draw3DNet() { throw new System.NotImplementedException(); }
    }
}
