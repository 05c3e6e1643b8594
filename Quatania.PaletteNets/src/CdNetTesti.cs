using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Testi della rete e controllo per la rete 3D. Le etichette sono testi sul layer della rete, una riga
    /// per valore, con i dati estesi APP_TESTI: nome dell'elemento, "N" (nodo) o "R" (ramo), codice del valore.
    /// </summary>
    public partial class CdNet
    {
        public const string APP_TESTI = CdNetManager.APP_NETWORKS + "_TESTI";

        /// <summary>Valori che le etichette dei nodi possono mostrare: codice e descrizione.</summary>
        public static readonly string[][] CampiNodo = {
            new[] { "Nome", "Nome" }, new[] { "Qt", "Quota testa [m]" }, new[] { "Qf", "Quota fondo [m]" }, new[] { "H", "Altezza [m]" } };
        /// <summary>Valori che le etichette dei rami possono mostrare: codice e descrizione.</summary>
        public static readonly string[][] CampiRamo = {
            new[] { "Nome", "Nome" }, new[] { "D", "Diametro [m]" }, new[] { "L", "Lunghezza 2D [m]" }, new[] { "i", "Pendenza [%]" } };

        private static readonly CultureInfo ci = CultureInfo.InvariantCulture;

        /// <summary>
        /// Etichetta i nodi e i rami dati (tutti per entrambe le liste null; una lista null: nessuno di quel
        /// tipo) con i valori scelti nelle impostazioni, a numDec decimali, al posto delle etichette
        /// precedenti. Solo con l'aggiornamento automatico dei testi attivo (la palette lo forza per il
        /// disegno dei testi).
        /// </summary>
        public void DisegnaTesti(NetSettings ns, int numDec, List<CdJunction> juncs, List<CdLink> links)
        {
            if (ns.TextAutoUpdate == 0)
                return;
            bool tutti = juncs == null && links == null;
            List<CdJunction> nodi = tutti ? Nodi : juncs ?? new List<CdJunction>();
            List<CdLink> rami = tutti ? Rami : links ?? new List<CdLink>();
            CancellaTesti(tutti ? null : nodi, tutti ? null : rami);

            string fmt = "F" + numDec.ToString();
            double h = ns.TextHeight;
            string[] campiNodo = ns.TextNodi.Split(',');
            string[] campiRamo = ns.TextRami.Split(',');
            foreach (CdJunction j in nodi)
            {
                //righe a destra in alto del nodo, dall'alto in basso
                double d = j.Ingombro / 2 + h / 2;
                List<string> righe = campiNodo.Where(c => CampiNodo.Any(t => t[0] == c)).ToList();
                for (int k = 0; k < righe.Count; k++)
                    Testo(TestoNodo(j, righe[k], fmt), new Point3DMgd(j.Ins.x + d, j.Ins.y + d - k * 1.5 * h, 0), h, 0, j.Nome, "N", righe[k]);
            }
            foreach (CdLink l in rami)
            {
                if (l.Vertici.Count < 2)
                    continue;
                //a metà del ramo, sopra il suo tratto e leggibili da sinistra a destra
                Point3DMgd m;
                double a = PuntoMedio(l, out m);
                if (a > Math.PI / 2 || a <= -Math.PI / 2)
                    a += Math.PI;
                List<string> righe = campiRamo.Where(c => CampiRamo.Any(t => t[0] == c)).ToList();
                for (int k = 0; k < righe.Count; k++)
                {
                    double off = h / 2 + (righe.Count - 1 - k) * 1.5 * h;
                    Testo(TestoRamo(l, righe[k], fmt), new Point3DMgd(m.x - off * Math.Sin(a), m.y + off * Math.Cos(a), 0), h, a, l.Nome, "R", righe[k]);
                }
            }
        }

        /// <summary>
        /// Cancella le etichette dei nodi e dei rami dati (tutte per entrambe le liste null; una lista null:
        /// nessuno di quel tipo).
        /// </summary>
        public void CancellaTesti(List<CdJunction> juncs, List<CdLink> links)
        {
            bool tutti = juncs == null && links == null;
            HashSet<string> nodi = new HashSet<string>((juncs ?? new List<CdJunction>()).Select(j => j.Nome));
            HashSet<string> rami = new HashSet<string>((links ?? new List<CdLink>()).Select(l => l.Nome));
            foreach (IEntityIDMgd id in FindEntities(Layer, "TEXT", APP_TESTI))
            {
                CADDatoArrayMgd xd = new CADDatoArrayMgd();
                id.GetXData(APP_TESTI, xd);
                string nome = xd[0].GetStringa();
                if (tutti || (xd[1].GetStringa() == "N" ? nodi : rami).Contains(nome))
                    id.Erase();
            }
        }

        /// <summary>
        /// Per la rete 3D: 0 se le dimensioni verticali di un ramo (offset, altezza della sezione o diametro
        /// e i due spessori) eccedono l'altezza di un suo nodo, -1 se le orizzontali (diametro o base e i
        /// due spessori) eccedono la dimensione interna del nodo, 1 altrimenti; badLink è il ramo.
        /// I raccordi non hanno camera: il ramo vi si innesta e non si controlla.
        /// </summary>
        public int ControlloCoerenzaGeometrica(out CdLink badLink)
        {
            badLink = null;
            foreach (CdLink l in Rami)
            {
                CdJunction jIn, jOut;
                GetLinkJunctions(l, out jIn, out jOut);
                double vert = (l.Altezza != 0 ? l.Altezza : l.Diameter) + 2 * l.Thickness;
                double orizz = l.Diameter + 2 * l.Thickness;
                foreach (Tuple<CdJunction, double> j in new[] { Tuple.Create(jIn, l.OffsetIN), Tuple.Create(jOut, l.OffsetOUT) })
                {
                    if (j.Item1 == null || j.Item1.Tipo == CdJunction.JUNCTION_TYPE.FITTING)
                        continue;
                    badLink = l;
                    if (j.Item2 + vert > j.Item1.H)
                        return 0;
                    double interno = j.Item1.Shape == CdJunction.JUNCTION_SHAPE.CIRCLE ? j.Item1.DimX : Math.Min(j.Item1.DimX, j.Item1.DimY);
                    if (orizz > interno)
                        return -1;
                    badLink = null;
                }
            }
            return 1;
        }

        private static string TestoNodo(CdJunction j, string campo, string fmt)
        {
            switch (campo)
            {
                case "Qt": return "Qt=" + j.Qt.ToString(fmt, ci);
                case "Qf": return "Qf=" + j.Qf.ToString(fmt, ci);
                case "H": return "H=" + j.H.ToString(fmt, ci);
                default: return j.Nome;
            }
        }

        private string TestoRamo(CdLink l, string campo, string fmt)
        {
            CdJunction jIn, jOut;
            double dislivello, pendenza;
            GetLinkJunctions(l, out jIn, out jOut);
            l.Lung3D(jIn, jOut, out dislivello, out pendenza);
            switch (campo)
            {
                case "D": return "D=" + l.Diameter.ToString(fmt, ci) + (l.Altezza != 0 ? "x" + l.Altezza.ToString(fmt, ci) : "");
                case "L": return "L=" + l.Lung2D().ToString(fmt, ci);
                case "i": return "i=" + (pendenza * 100).ToString(fmt, ci) + "%";
                default: return l.Nome;
            }
        }

        /// <summary>Punto a metà della lunghezza in pianta del ramo; restituisce la direzione del suo tratto.</summary>
        private static double PuntoMedio(CdLink l, out Point3DMgd m)
        {
            double resto = l.Lung2D() / 2;
            int i = 1;
            for (; i < l.Vertici.Count - 1 && resto > MathUtils.GetDistance(l.Vertici[i - 1], l.Vertici[i], false); i++)
                resto -= MathUtils.GetDistance(l.Vertici[i - 1], l.Vertici[i], false);
            Point3DMgd a = l.Vertici[i - 1], b = l.Vertici[i];
            double dir = MathUtils.GetDirection(a, b);
            m = new Point3DMgd(a.x + resto * Math.Cos(dir), a.y + resto * Math.Sin(dir), 0);
            return dir;
        }

        private void Testo(string testo, Point3DMgd p, double h, double rot, string nome, string tipo, string campo)
        {
            IEntityIDMgd id = CADFactory.GetEntityUtils().CreateText(testo, Layer, p, h, rot);
            CADDatoArrayMgd xd = new CADDatoArrayMgd();
            xd.Add(1000, nome);
            xd.Add(1000, tipo);
            xd.Add(1000, campo);
            id.SetXData(APP_TESTI, xd);
        }
    }
}
