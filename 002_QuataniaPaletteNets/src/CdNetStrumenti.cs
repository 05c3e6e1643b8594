using System;
using System.Collections.Generic;

namespace Quatania.PaletteNets
{
    // Strumenti di modifica della rete: DA COMPLETARE (issue 7).
    public partial class CdNet
    {
        public int SplitLink(TranslationManager diz, int divType, NetSettings ns, int numDec, ref string err) { throw new NotImplementedException(); }
        public int CalculateQtOn3DPoly(TranslationManager diz, CdNet net, NetSettings ns, int numDec, ref string err) { throw new NotImplementedException(); }
        public List<CdLink> AskForLinks(TranslationManager diz) { throw new NotImplementedException(); }
        public List<CdJunction> AskForJunctions(TranslationManager diz) { throw new NotImplementedException(); }
        public void AllineaNodi(bool reset, List<CdJunction> juncs) { throw new NotImplementedException(); }
    }
}
