using System;
using System.Collections.Generic;
using System.Linq;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Strumenti di modifica della rete: divisione dei rami, quote di testa dei nodi da una polilinea 3D,
    /// selezione di gruppi di nodi e di rami, allineamento dei nodi ai rami.
    /// </summary>
    public partial class CdNet
    {
        /// <summary>Tolleranza in pianta [m]: un punto più vicino di così è sul ramo o sulla polilinea.</summary>
        private const double TOLL = 0.001;

        /// <summary>
        /// Chiede il ramo e lo divide: sul punto dato (divType 0), sui suoi vertici interni (1) o a ogni
        /// passo dato lungo il ramo (2). In ogni punto il ramo finisce in un nuovo nodo e ne parte un
        /// nuovo ramo con le sue proprietà; i nuovi nodi sono come quello iniziale, e quote di testa,
        /// altezze e offset dei rami su di essi stanno tra quelli degli estremi in proporzione alla lunghezza. 0 se non divide (err dice
        /// perché, vuoto se l'utente ha annullato), 1 altrimenti.
        /// </summary>
        public int SplitLink(TranslationManager diz, int divType, NetSettings ns, int numDec, ref string err)
        {
            IGeneralUtilsMgd gu = CADFactory.GetGeneralUtils();
            IEntityIDMgd id;
            Point3DMgd pick;
            if (gu.GetEntity(diz.TrMsg("\nSeleziona il ramo da dividere: "), out id, out pick) == 0)
                return 0;
            string layer = "";
            id.GetLayer(ref layer);
            string nome = CdNet.GetElementName(id);
            CdLink link = string.Equals(layer, Layer, StringComparison.OrdinalIgnoreCase) ? Rami.FirstOrDefault(l => l.Nome == nome) : null;
            CdJunction jIn = null, jOut = null;
            if (link != null)
                GetLinkJunctions(link, out jIn, out jOut);
            if (link == null || link.Vertici.Count < 2 || jIn == null || jOut == null)
            {
                err = diz.TrMsg("L'entità selezionata non è un ramo della rete!");
                return 0;
            }

            double lung = link.Lung2D();
            List<double> pos = new List<double>();
            if (divType == 0)
            {
                Point3DMgd pt;
                if (gu.GetPoint(diz.TrMsg("\nPunto di divisione: "), out pt) == 0)
                    return 0;
                double dist;
                double s = Progressiva(link.Vertici, pt, out dist);
                if (dist > TOLL || s <= TOLL || s >= lung - TOLL)
                {
                    err = diz.TrMsg("Il punto non è sul ramo o coincide con un suo estremo!");
                    return 0;
                }
                pos.Add(s);
            }
            else if (divType == 1)
            {
                pos = Progressive(link.Vertici).Where(s => s > TOLL && s < lung - TOLL).ToList();
                if (pos.Count == 0)
                {
                    err = diz.TrMsg("Il ramo non ha vertici interni!");
                    return 0;
                }
            }
            else
            {
                double passo;
                if (gu.GetReal(diz.TrMsg("\nPasso di divisione [m]: "), out passo) == 0)
                    return 0;
                if (passo <= TOLL || passo >= lung)
                {
                    err = diz.TrMsg("Il passo deve essere positivo e minore della lunghezza del ramo!");
                    return 0;
                }
                for (int k = 1; k * passo < lung - TOLL; k++)
                    pos.Add(k * passo);
            }
            pos = pos.Distinct().OrderBy(s => s).ToList();

            List<Point3DMgd> vertici = link.Vertici.ToList();
            double offIn = link.OffsetIN, offOut = link.OffsetOUT;
            Func<double, double, double, double> interp = (a, b, t) => a + (b - a) * t;

            // i nuovi nodi, nei punti di divisione
            List<CdJunction> nodi = new List<CdJunction>();
            foreach (double s in pos)
            {
                double t = s / lung;
                CdJunction j = new CdJunction();
                j.CopyProperties(jIn);
                j.FittingType = jIn.FittingType;
                j.Nome = NuovoNome(ns.NodePrefix, Nodi.Select(n => n.Nome).Concat(nodi.Select(n => n.Nome)));
                j.Ins = PuntoA(vertici, s);
                j.Qt = interp(jIn.Qt, jOut.Qt, t);
                j.H = interp(jIn.H, jOut.H, t);
                nodi.Add(j);
            }

            // il ramo finisce nel primo nuovo nodo; gli altri tratti sono rami nuovi con le sue proprietà
            string xml = ObjectSerializer.ToXmlString(link);
            List<double> prog = Progressive(vertici);
            List<double> estremi = new[] { 0.0 }.Concat(pos).Concat(new[] { lung }).ToList();
            List<string> nomi = new List<string> { link.Nome };
            foreach (double s in pos)
                nomi.Add(NuovoNome(ns.LinkPrefix, Rami.Select(r => r.Nome).Concat(nomi)));
            for (int k = estremi.Count - 2; k >= 0; k--)
            {
                CdLink tratto = k == 0 ? link : ObjectSerializer.FromXmlString<CdLink>(xml);
                if (k > 0)
                {
                    tratto.Nome = nomi[k];
                    tratto.J_in = nodi[k - 1].Nome;
                    tratto.OffsetIN = interp(offIn, offOut, estremi[k] / lung);
                }
                if (k < nodi.Count)
                {
                    tratto.J_out = nodi[k].Nome;
                    tratto.OffsetOUT = interp(offIn, offOut, estremi[k + 1] / lung);
                }
                tratto.Vertici.Clear();
                tratto.Vertici.Add(k == 0 ? vertici[0] : PuntoA(vertici, estremi[k]));
                for (int i = 1; i < vertici.Count - 1; i++)
                    if (prog[i] > estremi[k] + TOLL && prog[i] < estremi[k + 1] - TOLL)
                        tratto.Vertici.Add(vertici[i]);
                tratto.Vertici.Add(k == nodi.Count ? vertici.Last() : PuntoA(vertici, estremi[k + 1]));
                if (k == 0)
                    UpdateLink(link, ns, numDec, false);
                else if (AddElement(nodi[k - 1], k < nodi.Count ? nodi[k] : jOut, tratto, ns, false, numDec) == 0)
                {
                    err = diz.TrMsg("Problemi durante il disegno degli elementi!");
                    return 0;
                }
            }
            return 1;
        }

        /// <summary>
        /// Chiede una polilinea 3D; ogni nodo della rete che vi giace in pianta prende come quota di testa
        /// la quota della polilinea in quel punto. 1 se qualche nodo è cambiato, 0 se nessuno vi giace o
        /// l'entità non è una polilinea 3D (err dice perché), -1 se l'utente ha annullato.
        /// </summary>
        public int CalculateQtOn3DPoly(TranslationManager diz, CdNet net, NetSettings ns, int numDec, ref string err)
        {
            IEntityIDMgd id;
            Point3DMgd pick;
            if (CADFactory.GetGeneralUtils().GetEntity(diz.TrMsg("\nSeleziona la polilinea 3D: "), out id, out pick) == 0)
                return -1;
            IPolylineIDMgd poly = id.GetCopiaAs(10003) as IPolylineIDMgd;
            if (poly == null)
            {
                err = diz.TrMsg("L'entità selezionata non è una polilinea 3D!");
                return 0;
            }
            CADDatoArrayMgd d = new CADDatoArrayMgd();
            d.Add(10);
            poly.GetVertexes(d);
            List<Point3DMgd> pts = d[0].GetArray().Cast<CADDatoArrayMgd.CADDato>().Select(v => v.GetPunto()).ToList();

            List<CdJunction> cambiati = new List<CdJunction>();
            foreach (CdJunction j in net.Nodi)
            {
                double dist;
                double s = Progressiva(pts, j.Ins, out dist);
                if (pts.Count < 2 || dist > TOLL)
                    continue;
                j.Qt = PuntoA(pts, s, true).z;
                cambiati.Add(j);
                UpdateJunction(j, false, ns, numDec, false, false);
            }
            if (cambiati.Count == 0)
            {
                err = diz.TrMsg("Nessun nodo della rete giace sulla polilinea 3D!");
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Chiede una selezione e ne restituisce i rami della rete (vuota se nessuno o annullata).
        /// </summary>
        public List<CdLink> AskForLinks(TranslationManager diz)
        {
            List<string> nomi = AskForElements(diz.TrMsg("\nSeleziona i rami: "), "POLYLINE2D");
            return Rami.Where(l => nomi.Contains(l.Nome)).ToList();
        }

        /// <summary>
        /// Chiede una selezione e ne restituisce i nodi della rete (vuota se nessuno o annullata).
        /// </summary>
        public List<CdJunction> AskForJunctions(TranslationManager diz)
        {
            List<string> nomi = AskForElements(diz.TrMsg("\nSeleziona i nodi: "), "INSERT");
            return Nodi.Where(j => nomi.Contains(j.Nome)).ToList();
        }

        /// <summary>
        /// Ruota il blocco di ogni nodo (tutti per null) nella direzione del ramo che ne parte, o di quello
        /// che vi arriva se non ne parte nessuno; un nodo senza rami resta com'è. Con reset la rotazione
        /// torna a 0.
        /// </summary>
        public void AllineaNodi(bool reset, List<CdJunction> juncs)
        {
            foreach (CdJunction j in juncs ?? Nodi)
            {
                if (reset)
                    j.Rotazione = 0;
                else
                {
                    CdLink uscita = Rami.FirstOrDefault(l => l.J_in == j.Nome && l.Vertici.Count > 1);
                    CdLink entrata = Rami.FirstOrDefault(l => l.J_out == j.Nome && l.Vertici.Count > 1);
                    if (uscita != null)
                        j.Rotazione = MathUtils.GetDirection(uscita.Vertici[0], uscita.Vertici[1]);
                    else if (entrata != null)
                        j.Rotazione = MathUtils.GetDirection(entrata.Vertici[entrata.Vertici.Count - 2], entrata.Vertici.Last());
                    else
                        continue;
                }
                ScriviNodo(j);
            }
        }

        // I nomi degli elementi della rete, del tipo dato, nella selezione dell'utente.
        private List<string> AskForElements(string msg, string type)
        {
            CADDatoArrayMgd res = new CADDatoArrayMgd();
            CADDatoArrayMgd filter = new CADDatoArrayMgd();
            filter.Add(8, Layer);
            filter.Add(5020, type);
            filter.Add(1001, CdNetManager.APP_NETWORKS);
            CADFactory.GetEntityUtils().SSGetEntity(res, "", msg, null, filter, 100000);
            return res.Cast<CADDatoArrayMgd.CADDato>().Select(d => GetElementName(d.GetEntityID())).ToList();
        }

        // Posizione (quota di testa come z), rotazione e dati del nodo nel suo blocco.
        private static void ScriviNodo(CdJunction j)
        {
            if (j.BlkID == null)
                return;
            CADDatoArrayMgd d = new CADDatoArrayMgd();
            d.Add(10, new Point3DMgd(j.Ins.x, j.Ins.y, j.Qt));
            d.Add(50, j.Rotazione);
            j.BlkID.SetDato(d);
            SetElementData(j.BlkID, j.Nome, j);
        }

        // Il primo nome prefisso + numero che non c'è ancora.
        private static string NuovoNome(string prefisso, IEnumerable<string> nomi)
        {
            HashSet<string> usati = new HashSet<string>(nomi);
            int n = usati.Count + 1;
            while (usati.Contains(prefisso + n))
                n++;
            return prefisso + n;
        }

        /// <summary>
        /// Lunghezza in pianta lungo i vertici dal primo fino al punto della spezzata più vicino a p;
        /// dist è la distanza in pianta di p da essa.
        /// </summary>
        private static double Progressiva(List<Point3DMgd> v, Point3DMgd p, out double dist)
        {
            dist = double.MaxValue;
            double best = 0, fatta = 0;
            for (int i = 1; i < v.Count; i++)
            {
                double dx = v[i].x - v[i - 1].x, dy = v[i].y - v[i - 1].y;
                double l = Math.Sqrt(dx * dx + dy * dy);
                double t = l == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.x - v[i - 1].x) * dx + (p.y - v[i - 1].y) * dy) / (l * l)));
                double d = Math.Sqrt(Math.Pow(v[i - 1].x + t * dx - p.x, 2) + Math.Pow(v[i - 1].y + t * dy - p.y, 2));
                if (d < dist - 1e-9)
                {
                    dist = d;
                    best = fatta + t * l;
                }
                fatta += l;
            }
            return best;
        }

        // Lunghezza in pianta dal primo vertice a ciascuno.
        private static List<double> Progressive(List<Point3DMgd> v)
        {
            List<double> p = new List<double> { 0 };
            for (int i = 1; i < v.Count; i++)
                p.Add(p[i - 1] + MathUtils.GetDistance(v[i - 1], v[i], false));
            return p;
        }

        /// <summary>
        /// Il punto della spezzata alla lunghezza in pianta s dal primo vertice; z interpolata fra i
        /// vertici con quota, 0 altrimenti.
        /// </summary>
        private static Point3DMgd PuntoA(List<Point3DMgd> v, double s, bool quota = false)
        {
            for (int i = 1; i < v.Count; i++)
            {
                double l = MathUtils.GetDistance(v[i - 1], v[i], false);
                if (s <= l || i == v.Count - 1)
                {
                    double t = l == 0 ? 0 : Math.Min(1, s / l);
                    return new Point3DMgd(v[i - 1].x + t * (v[i].x - v[i - 1].x), v[i - 1].y + t * (v[i].y - v[i - 1].y),
                        quota ? v[i - 1].z + t * (v[i].z - v[i - 1].z) : 0);
                }
                s -= l;
            }
            return new Point3DMgd(v[0].x, v[0].y, quota ? v[0].z : 0);
        }
    }
}
