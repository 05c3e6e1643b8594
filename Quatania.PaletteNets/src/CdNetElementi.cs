using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.PaletteNets
{
    // Aggiunta e modifica di nodi e rami: le richieste all'utente, il disegno degli elementi
    // (blocco per i nodi, polilinea 2D per i rami, con i dati estesi) e il loro aggiornamento.
    public partial class CdNet
    {
        /// <summary>Distanza in pianta entro cui un punto cade su un nodo esistente [m].</summary>
        const double TOLL_NODO = 0.001;

        /// <summary>
        /// Chiede il punto d'inserimento di un nuovo nodo (la z è la quota di testa), con il blocco
        /// predefinito del tipo di rete. 1 se dato, 0 se annullato.
        /// </summary>
        public int AskForAddingJunc(out CdJunction junc, TranslationManager diz, NetSettings ns)
        {
            junc = null;
            Point3DMgd p;
            if (CADFactory.GetGeneralUtils().GetPoint(diz.TrMsg("\nPunto d'inserimento del nodo: "), out p) == 0)
                return 0;
            junc = NuovoNodo(p, ns);
            return 1;
        }

        /// <summary>
        /// Chiede il nodo iniziale e il finale, ciascuno un nodo esistente (preso sul suo blocco) o un
        /// punto nuovo, poi i vertici intermedi dall'inizio alla fine. I nodi esistenti tornano come
        /// copie, perché la form non ne cambi i dati. 1 per aprire la form, 0 altrimenti.
        /// </summary>
        public int AskForAddingLink(out CdJunction jIn, out CdJunction jOut, out CdLink link, TranslationManager diz, NetSettings ns)
        {
            jIn = jOut = null;
            link = null;
            IGeneralUtilsMgd gu = CADFactory.GetGeneralUtils();
            Point3DMgd pIn, pOut, p;
            if (gu.GetPoint(diz.TrMsg("\nNodo iniziale (blocco o punto): "), out pIn) == 0)
                return 0;
            if (gu.GetPoint(diz.TrMsg("\nNodo finale (blocco o punto): "), out pOut) == 0)
                return 0;
            List<Point3DMgd> vertici = new List<Point3DMgd> { pIn };
            while (gu.GetPoint(diz.TrMsg("\nVertice intermedio <Invio per terminare>: "), out p) != 0)
                vertici.Add(p);
            vertici.Add(pOut);
            return PreparaRamo(vertici, out jIn, out jOut, out link, diz, ns);
        }

        /// <summary>
        /// Chiede una polilinea 2D o leggera non ancora di una rete: i suoi vertici diventano quelli del
        /// ramo, gli archi divisi in numDivArchi segmenti; i suoi estremi diventano nodi, quelli già
        /// presenti dove un nodo c'è già. 1 per aprire la form, 0 altrimenti.
        /// </summary>
        public int AskForAddingLinkFromPoly(out CdJunction jIn, out CdJunction jOut, out CdLink link, TranslationManager diz, NetSettings ns, int numDivArchi)
        {
            jIn = jOut = null;
            link = null;
            IGeneralUtilsMgd gu = CADFactory.GetGeneralUtils();
            IEntityIDMgd id;
            Point3DMgd pick;
            if (gu.GetEntity(diz.TrMsg("\nSeleziona la polilinea: "), out id, out pick) == 0)
                return 0;
            IPolylineIDMgd poly = (id.GetCopiaAs(10001) ?? id.GetCopiaAs(10004)) as IPolylineIDMgd;
            if (poly == null || GetElementName(id) != "")
            {
                gu.Prompt(diz.TrMsg("\nL'oggetto selezionato non è una polilinea libera!"));
                return 0;
            }
            CADDatoArrayMgd d = new CADDatoArrayMgd();
            d.Add(10);
            d.Add(42);
            poly.GetVertexes(d);
            CADDatoArrayMgd pts = d[0].GetArray();
            CADDatoArrayMgd bulges = d[1].GetArray();
            List<Point3DMgd> vertici = new List<Point3DMgd>();
            for (int i = 0; i < pts.GetCount(); i++)
            {
                vertici.Add(pts[i].GetPunto());
                if (i < pts.GetCount() - 1 && bulges[i].GetReale() != 0)
                    vertici.AddRange(DividiArco(pts[i].GetPunto(), pts[i + 1].GetPunto(), bulges[i].GetReale(), Math.Max(numDivArchi, 1)));
            }
            return PreparaRamo(vertici, out jIn, out jOut, out link, diz, ns);
        }

        /// <summary>
        /// Chiede un nodo o un ramo della rete e lo restituisce con un'istanza vuota dell'altro tipo,
        /// come fa Tsb_edit_Click per un elemento selezionato. 1 se trovato, 0 altrimenti.
        /// </summary>
        public int AskForEditing(out CdJunction junc, out CdLink link, TranslationManager diz)
        {
            junc = null;
            link = null;
            IGeneralUtilsMgd gu = CADFactory.GetGeneralUtils();
            IEntityIDMgd id;
            Point3DMgd pick;
            if (gu.GetEntity(diz.TrMsg("\nSeleziona un nodo o un ramo: "), out id, out pick) == 0)
                return 0;
            string layer = "";
            id.GetLayer(ref layer);
            string name = GetElementName(id);
            if (string.Equals(layer, Layer, StringComparison.OrdinalIgnoreCase) && name != "")
            {
                if (id.GetGraphicalType() == 10032)
                    junc = Nodi.FirstOrDefault(j => j.Nome == name);
                else if (id.GetGraphicalType() == 10022)
                    link = Rami.FirstOrDefault(l => l.Nome == name);
            }
            if (junc == null && link == null)
            {
                gu.Prompt(diz.TrMsg("\nL'oggetto selezionato non è un elemento della rete!"));
                return 0;
            }
            if (junc == null)
                junc = new CdJunction();
            else
                link = new CdLink();
            return 1;
        }

        /// <summary>
        /// Disegna sul layer della rete, con i loro dati estesi, i nodi non ancora disegnati (BlkID
        /// null) e, se non si aggiunge un nodo solo (nodeAdding, dove conta solo jIn), il ramo da jIn
        /// a jOut, col nome LinkPrefix + un numero libero se non ne ha; li aggiunge a Nodi e Rami.
        /// I nodi già disegnati sono quelli della rete con quel nome. 0 se non si possono disegnare.
        /// </summary>
        public int AddElement(CdJunction jIn, CdJunction jOut, CdLink link, NetSettings ns, bool nodeAdding, int numDec)
        {
            List<CdJunction> nuovi = (nodeAdding ? new[] { jIn } : new[] { jIn, jOut }).Where(j => j != null && j.BlkID == null).ToList();
            if (jIn == null || (!nodeAdding && (jOut == null || link == null || link.Vertici.Count < 2)))
                return 0;
            // nomi e blocchi si controllano prima di disegnare, per non lasciare elementi a metà
            if (nuovi.Any(j => ControllaNomeNodo(j.Nome) != 1 || Path.GetFileNameWithoutExtension(j.Blocco) == "")
                || nuovi.Select(j => j.Nome).Distinct().Count() < nuovi.Count)
                return 0;
            foreach (CdJunction j in nuovi)
            {
                j.BlkID = CADFactory.GetEntityUtils().CreateBlockRef(Path.GetFileNameWithoutExtension(j.Blocco), Layer,
                    new Point3DMgd(j.Ins.x, j.Ins.y, j.Qt), j.Rotazione);
                if (j.BlkID == null)
                    return 0;
                SetElementData(j.BlkID, j.Nome, j);
                Nodi.Add(j);
            }
            List<CdLink> rami = new List<CdLink>();
            if (!nodeAdding)
            {
                link.J_in = jIn.Nome;
                link.J_out = jOut.Nome;
                if (link.Nome == "")
                {
                    int n = Rami.Count + 1;
                    while (Rami.Any(l => l.Nome == ns.LinkPrefix + n))
                        n++;
                    link.Nome = ns.LinkPrefix + n;
                }
                link.PolyID = CADFactory.GetEntityUtils().CreatePolyline(10001, Vertici(link), Layer, link.TipoLinea);
                if (link.PolyID == null)
                    return 0;
                SetElementData(link.PolyID, link.Nome, link);
                Rami.Add(link);
                rami.Add(link);
            }
            if (ns.TextAutoUpdate == 1)
                DisegnaTesti(ns, numDec, nuovi, rami);
            return 1;
        }

        /// <summary>
        /// Porta il blocco del nodo e i rami collegati in linea con i dati modificati: posizione e quota,
        /// rotazione, il nuovo blocco se redraw, i dati estesi; i rami collegati prendono il nome del
        /// nodo e il suo punto come estremo. multiEdit: da una modifica di gruppo, i testi li
        /// aggiorna chi chiama; fromDrawing: dopo una modifica del disegno stesso, il blocco è già dove
        /// deve stare.
        /// </summary>
        public void UpdateJunction(CdJunction junc, bool redraw, NetSettings ns, int numDec, bool multiEdit, bool fromDrawing)
        {
            if (junc.BlkID == null)
                return;
            // il nome di prima è nei dati estesi del blocco: i rami lo usano ancora
            string oldName = GetElementName(junc.BlkID);
            CADDatoArrayMgd d = new CADDatoArrayMgd();
            if (redraw)
                d.Add(2, Path.GetFileNameWithoutExtension(junc.Blocco));
            if (!fromDrawing)
            {
                d.Add(10, new Point3DMgd(junc.Ins.x, junc.Ins.y, junc.Qt));
                d.Add(50, junc.Rotazione);
            }
            junc.BlkID.SetDato(d);
            SetElementData(junc.BlkID, junc.Nome, junc);

            List<CdLink> links = Rami.Where(l => l.J_in == oldName || l.J_out == oldName).ToList();
            foreach (CdLink l in links)
            {
                if (l.J_in == oldName)
                {
                    l.J_in = junc.Nome;
                    l.Vertici[0] = new Point3DMgd(junc.Ins.x, junc.Ins.y, 0);
                }
                if (l.J_out == oldName)
                {
                    l.J_out = junc.Nome;
                    l.Vertici[l.Vertici.Count - 1] = new Point3DMgd(junc.Ins.x, junc.Ins.y, 0);
                }
                ScriviRamo(l, true);
            }
            if (!multiEdit && ns.TextAutoUpdate == 1)
            {
                // i testi di un nodo rinominato portano ancora il nome di prima
                if (oldName != junc.Nome)
                    CancellaTesti(new List<CdJunction> { new CdJunction { Nome = oldName } }, new List<CdLink>());
                DisegnaTesti(ns, numDec, new List<CdJunction> { junc }, links);
            }
        }

        /// <summary>
        /// Porta la polilinea del ramo in linea con i dati modificati: vertici, tipo di linea e dati
        /// estesi. fromDrawing: dopo una modifica del disegno stesso, i vertici sono già quelli.
        /// </summary>
        public void UpdateLink(CdLink link, NetSettings ns, int numDec, bool fromDrawing)
        {
            if (link.PolyID == null)
                return;
            ScriviRamo(link, !fromDrawing);
            if (ns.TextAutoUpdate == 1)
                DisegnaTesti(ns, numDec, new List<CdJunction>(), new List<CdLink> { link });
        }

        /// <summary>
        /// Nodi e ramo dai vertici dati: gli estremi sono nodi esistenti (in copia) dove ce n'è uno,
        /// altrimenti nodi nuovi. 0 con un messaggio se gli estremi coincidono.
        /// </summary>
        private int PreparaRamo(List<Point3DMgd> vertici, out CdJunction jIn, out CdJunction jOut, out CdLink link, TranslationManager diz, NetSettings ns)
        {
            jIn = NodoInPunto(vertici.First(), ns);
            jOut = NodoInPunto(vertici.Last(), ns);
            link = null;
            if (MathUtils.GetDistance(jIn.Ins, jOut.Ins, false) < TOLL_NODO)
            {
                CADFactory.GetGeneralUtils().Prompt(diz.TrMsg("\nI nodi iniziale e finale coincidono!"));
                return 0;
            }
            link = new CdLink { TipoLinea = ns.DefaultTipoLinea };
            link.Vertici.Add(new Point3DMgd(jIn.Ins.x, jIn.Ins.y, 0));
            for (int i = 1; i < vertici.Count - 1; i++)
                if (MathUtils.GetDistance(vertici[i], link.Vertici.Last(), false) >= TOLL_NODO)
                    link.Vertici.Add(new Point3DMgd(vertici[i].x, vertici[i].y, 0));
            link.Vertici.Add(new Point3DMgd(jOut.Ins.x, jOut.Ins.y, 0));
            return 1;
        }

        /// <summary>
        /// Il nodo della rete nel punto (una copia, con il suo blocco), o un nodo nuovo.
        /// </summary>
        private CdJunction NodoInPunto(Point3DMgd p, NetSettings ns)
        {
            CdJunction j = Nodi.FirstOrDefault(n => MathUtils.GetDistance(n.Ins, p, false) < TOLL_NODO);
            if (j == null)
                return NuovoNodo(p, ns);
            CdJunction copia = ObjectSerializer.FromXmlString<CdJunction>(ObjectSerializer.ToXmlString(j));
            copia.Ins = j.Ins;
            copia.BlkID = j.BlkID;
            return copia;
        }

        /// <summary>
        /// Nodo nuovo nel punto, con quota di testa la sua z e il blocco predefinito del tipo di rete.
        /// </summary>
        private static CdJunction NuovoNodo(Point3DMgd p, NetSettings ns)
        {
            return new CdJunction { Ins = new Point3DMgd(p.x, p.y, 0), Qt = p.z, Blocco = ns.DefaultBlocco };
        }

        /// <summary>
        /// I punti interni dell'arco da a a b con curvatura bulge (tangente di un quarto dell'angolo al
        /// centro, positiva in senso antiorario), diviso in n segmenti.
        /// </summary>
        internal static List<Point3DMgd> DividiArco(Point3DMgd a, Point3DMgd b, double bulge, int n)
        {
            double teta = 4 * Math.Atan(bulge);
            double corda = MathUtils.GetDistance(a, b, false);
            double r = corda / (2 * Math.Sin(teta / 2));
            double dirCentro = MathUtils.GetDirection(a, b) + Math.PI / 2 - teta / 2;
            double cx = a.x + r * Math.Cos(dirCentro), cy = a.y + r * Math.Sin(dirCentro);
            double a0 = Math.Atan2(a.y - cy, a.x - cx);
            List<Point3DMgd> pts = new List<Point3DMgd>();
            for (int k = 1; k < n; k++)
                pts.Add(new Point3DMgd(cx + Math.Abs(r) * Math.Cos(a0 + teta * k / n), cy + Math.Abs(r) * Math.Sin(a0 + teta * k / n), 0));
            return pts;
        }

        private static CADDatoArrayMgd Vertici(CdLink link)
        {
            CADDatoArrayMgd v = new CADDatoArrayMgd();
            link.Vertici.ForEach(p => v.Add(10, new Point3DMgd(p.x, p.y, 0)));
            return v;
        }

        /// <summary>
        /// Riscrive la polilinea del ramo: i vertici se richiesto, il tipo di linea, i dati estesi.
        /// </summary>
        private static void ScriviRamo(CdLink link, bool vertici)
        {
            if (link.PolyID == null)
                return;
            CADDatoArrayMgd d = new CADDatoArrayMgd();
            if (vertici)
                d.Add(10, Vertici(link));
            d.Add(6, link.TipoLinea ?? "");
            link.PolyID.SetDato(d);
            SetElementData(link.PolyID, link.Nome, link);
        }
    }
}
