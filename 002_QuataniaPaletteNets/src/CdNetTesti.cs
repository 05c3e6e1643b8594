using System;
using System.Collections.Generic;

namespace Quatania.PaletteNets
{
    // Testi della rete e controllo per la rete 3D: DA COMPLETARE (issue 6).
    public partial class CdNet
    {
        public void DisegnaTesti(NetSettings ns, int numDec, List<CdJunction> juncs, List<CdLink> links) { throw new NotImplementedException(); }
        public void CancellaTesti(List<CdJunction> juncs, List<CdLink> links) { throw new NotImplementedException(); }
        public int ControlloCoerenzaGeometrica(out CdLink badLink) { throw new NotImplementedException(); }
    }
}
