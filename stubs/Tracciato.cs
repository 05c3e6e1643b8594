// Stand-in for the maker's alignment library (Quatania.CDEngineeringMix.Tracciato), used only by
// code that nothing calls (CDPaletteReti.LoadTracciati): declarations that compile, no alignments.
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.GenericDatoMgd
{
    public class DatoMgd
    {
    }
}

namespace Quatania.CDEngineeringMix.Tracciato
{
    public interface ITracciato
    {
        int caricaDaId(IEntityIDMgd id);
        void getDato(int code, DatoMgd dato);
        void liberaPtr();
    }

    public abstract class ITracciatoFactoryMgd
    {
        public static ITracciatoFactoryMgd getFactory(int type)
        {
            return null;
        }

        public abstract object getTracciato(int type);
    }
}
