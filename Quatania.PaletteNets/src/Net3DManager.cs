using System;
using System.Collections.Generic;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Rete 3D: un solido per nodo (parallelepipedo o cilindro dalla forma) e per ramo (tubo lungo i
    /// vertici) sul layer della rete + "_3D", con i dati estesi APP_3D: nome dell'elemento, "N" o "R".
    /// </summary>
    public class Net3DManager
    {
        public const string APP_3D = CdNetManager.APP_NETWORKS + "_3D";

        private TranslationManager diz;
        private CdNet net;
        private NetSettings ns;

        public Net3DManager(TranslationManager diz, CdNet net, CdNetManager netMan)
        {
            this.diz = diz;
            this.net = net;
            ns = netMan.NetworksSettings[net.Tipo];
        }

        /// <summary>Layer dei solidi della rete.</summary>
        public string Layer { get { return net.Layer + "_3D"; } }

        /// <summary>
        /// Cancella i solidi dei nodi e/o dei rami e, se richiesto, il layer 3D.
        /// </summary>
        public void Delete3DNet(bool nodi, bool rami, bool layer)
        {
            foreach (IEntityIDMgd id in CdNet.FindEntities(Layer, "3DSOLID", APP_3D))
            {
                CADDatoArrayMgd xd = new CADDatoArrayMgd();
                id.GetXData(APP_3D, xd);
                if (xd[1].GetStringa() == "N" ? nodi : rami)
                    id.Erase();
            }
            ITableRecordIDMgd rec;
            if (layer && CADFactory.GetTableUtils().FindTableRecord(out rec, 10051, Layer, null) != 0)
                rec.Erase();
        }

        /// <summary>
        /// Ridisegna la rete 3D; restituisce il numero dei solidi, 0 se non ne crea.
        /// </summary>
        public int Draw3DNet()
        {
            try
            {
                Delete3DNet(true, true, false);
                CADFactory.GetTableUtils().CreateTableRecord(10051, Layer);
                int n = 0;
                foreach (CdJunction j in net.Nodi)
                    n += Solido(Nodo(j), j.Nome, "N");
                foreach (CdLink l in net.Rami)
                    n += Solido(Ramo(l), l.Nome, "R");
                return n;
            }
            catch (Exception ex)
            {
                CADFactory.GetGeneralUtils().Prompt("\n" + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Pozzetto: dimensioni interne, spessori delle pareti e della base, dal fondo della base alla quota
        /// di testa. Un raccordo senza altezza è alto quanto il suo diametro, dalla quota di fondo.
        /// </summary>
        private CADDatoArrayMgd Nodo(CdJunction j)
        {
            bool box = j.Shape == CdJunction.JUNCTION_SHAPE.RECTANGLE;
            double z0 = j.Qf - j.BaseThick;
            double h = j.H + j.BaseThick;
            if (j.Tipo == CdJunction.JUNCTION_TYPE.FITTING && h == 0)
                h = j.DimX;
            CADDatoArrayMgd d = new CADDatoArrayMgd();
            d.Add(1, box ? "BOX" : "CYLINDER");
            Misura(d, box ? "dimX" : "diameter", j.DimX);
            if (box)
                Misura(d, "dimY", j.DimY);
            Misura(d, "wall", j.WallThick);
            Misura(d, "base", j.BaseThick);
            Misura(d, "height", h);
            if (box)
                Misura(d, "rotation", j.Rotazione);
            d.Add(10, new Point3DMgd(j.Ins.x, j.Ins.y, z0));
            d.Add(10, new Point3DMgd(j.Ins.x, j.Ins.y, z0 + h));
            return d;
        }

        /// <summary>
        /// Tubo lungo i vertici del ramo: l'asse va dalla quota del nodo iniziale (fondo più offset, spessore
        /// e mezza sezione) a quella del finale, in pendenza costante sulla lunghezza in pianta; gli estremi
        /// si arretrano di NET3D_CutDistOnFitting sui raccordi, fino al filo interno dei pozzetti, o restano
        /// in asse ai pozzetti con NET3D_ExtendLink. null senza nodi o se l'arretramento lo annulla.
        /// </summary>
        private CADDatoArrayMgd Ramo(CdLink l)
        {
            CdJunction jIn, jOut;
            net.GetLinkJunctions(l, out jIn, out jOut);
            int n = l.Vertici.Count;
            if (jIn == null || jOut == null || n < 2)
                return null;
            double sez = l.Altezza != 0 ? l.Altezza : l.Diameter;
            double zIn = jIn.Qf + l.OffsetIN + l.Thickness + sez / 2;
            double zOut = jOut.Qf + l.OffsetOUT + l.Thickness + sez / 2;
            double[] s = new double[n];
            for (int i = 1; i < n; i++)
                s[i] = s[i - 1] + MathUtils.GetDistance(l.Vertici[i - 1], l.Vertici[i], false);
            double da = Arretramento(jIn, l.Vertici[0], l.Vertici[1]);
            double a = s[n - 1] - Arretramento(jOut, l.Vertici[n - 1], l.Vertici[n - 2]);
            if (a <= da)
                return null;

            CADDatoArrayMgd d = new CADDatoArrayMgd();
            d.Add(1, "PIPE");
            Misura(d, "diameter", l.Diameter);
            if (l.Altezza != 0)
                Misura(d, "height", l.Altezza);
            Misura(d, "thickness", l.Thickness);
            d.Add(10, Punto(l.Vertici, s, da, zIn, zOut));
            for (int i = 1; i < n - 1; i++)
                if (s[i] > da && s[i] < a)
                    d.Add(10, Punto(l.Vertici, s, s[i], zIn, zOut));
            d.Add(10, Punto(l.Vertici, s, a, zIn, zOut));
            return d;
        }

        /// <summary>Di quanto si accorcia il ramo all'estremo sul nodo, nella direzione da p verso q.</summary>
        private double Arretramento(CdJunction j, Point3DMgd p, Point3DMgd q)
        {
            if (j.Tipo == CdJunction.JUNCTION_TYPE.FITTING)
                return ns.NET3D_CutDistOnFitting;
            if (ns.NET3D_ExtendLink)
                return 0;
            if (j.Shape == CdJunction.JUNCTION_SHAPE.CIRCLE)
                return j.DimX / 2;
            //distanza dal centro al filo interno del pozzetto rettangolare ruotato
            double dir = MathUtils.GetDirection(p, q) - j.Rotazione;
            double cx = Math.Abs(Math.Cos(dir)), cy = Math.Abs(Math.Sin(dir));
            return Math.Min(cx > 1e-9 ? j.DimX / 2 / cx : double.MaxValue, cy > 1e-9 ? j.DimY / 2 / cy : double.MaxValue);
        }

        /// <summary>Punto dell'asse a distanza t in pianta dal primo vertice.</summary>
        private static Point3DMgd Punto(List<Point3DMgd> v, double[] s, double t, double zIn, double zOut)
        {
            int i = 1;
            while (i < v.Count - 1 && s[i] < t)
                i++;
            double f = s[i] > s[i - 1] ? (t - s[i - 1]) / (s[i] - s[i - 1]) : 0;
            return new Point3DMgd(v[i - 1].x + f * (v[i].x - v[i - 1].x), v[i - 1].y + f * (v[i].y - v[i - 1].y), zIn + (zOut - zIn) * t / s[v.Count - 1]);
        }

        private static void Misura(CADDatoArrayMgd d, string nome, double valore)
        {
            d.Add(1000, nome);
            d.Add(40, valore);
        }

        private int Solido(CADDatoArrayMgd dati, string nome, string tipo)
        {
            if (dati == null)
                return 0;
            IEntityIDMgd id = CADFactory.GetEntityUtils().CreateSolid(Layer, dati);
            CADDatoArrayMgd xd = new CADDatoArrayMgd();
            xd.Add(1000, nome);
            xd.Add(1000, tipo);
            id.SetXData(APP_3D, xd);
            return 1;
        }
    }
}
