using System;
using System.Collections.Generic;

namespace Quatania.PaletteNets
{
    // Aggiunta e modifica di nodi e rami: DA COMPLETARE (issue 5).
    public partial class CdNet
    {
        public int AskForAddingJunc(out CdJunction junc, TranslationManager diz, NetSettings ns) { throw new NotImplementedException(); }
        public int AskForAddingLink(out CdJunction jIn, out CdJunction jOut, out CdLink link, TranslationManager diz, NetSettings ns) { throw new NotImplementedException(); }
        public int AskForAddingLinkFromPoly(out CdJunction jIn, out CdJunction jOut, out CdLink link, TranslationManager diz, NetSettings ns, int numDivArchi) { throw new NotImplementedException(); }
        public int AskForEditing(out CdJunction junc, out CdLink link, TranslationManager diz) { throw new NotImplementedException(); }
        public int AddElement(CdJunction jIn, CdJunction jOut, CdLink link, NetSettings ns, bool nodeAdding, int numDec) { throw new NotImplementedException(); }
        public void UpdateJunction(CdJunction junc, bool redraw, NetSettings ns, int numDec, bool arg5, bool arg6) { throw new NotImplementedException(); }
        public void UpdateLink(CdLink link, NetSettings ns, int numDec, bool arg4) { throw new NotImplementedException(); }
    }
}
