using System.Collections.Generic;
using System.Linq;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Rete di un tipo: nodi e rami disegnati sul layer LAYER_NET_PREFIX + nome, ciascuno con i dati
    /// estesi APP_NETWORKS: il nome dell'elemento e le sue proprietà.
    /// </summary>
    public partial class CdNet
    {
        public CdNet(string nome, string tipo)
        {
            Nome = nome;
            Tipo = tipo;
        }

        public string Nome { get; }
        public string Tipo { get; }
        public List<CdJunction> Nodi { get; } = new List<CdJunction>();
        public List<CdLink> Rami { get; } = new List<CdLink>();

        /// <summary>Layer degli elementi della rete.</summary>
        public string Layer { get { return CdNetManager.LAYER_NET_PREFIX + Nome; } }

        /// <summary>
        /// Nome dell'elemento di rete dai dati estesi dell'entità, "" se non ne ha.
        /// </summary>
        public static string GetElementName(IEntityIDMgd id)
        {
            CADDatoArrayMgd xd = new CADDatoArrayMgd();
            id.GetXData(CdNetManager.APP_NETWORKS, xd);
            return xd.GetCount() > 0 ? xd[0].GetStringa() : "";
        }

        /// <summary>
        /// Ricarica nodi e rami dai blocchi e dalle polilinee 2D del layer della rete.
        /// </summary>
        public void LoadFromDrawing()
        {
            Nodi.Clear();
            Rami.Clear();
            foreach (IEntityIDMgd id in GetEntities("INSERT"))
            {
                CdJunction junc = ObjectSerializer.FromXmlString<CdJunction>(GetXmlData(id));
                CADDatoArrayMgd d = new CADDatoArrayMgd();
                d.Add(10);
                d.Add(50);
                id.GetDato(d);
                Point3DMgd ins = d[0].GetPunto();
                junc.Ins = new Point3DMgd(ins.x, ins.y, 0);
                junc.Qt = ins.z;
                junc.Rotazione = d[1].GetReale();
                junc.BlkID = id;
                Nodi.Add(junc);
            }
            foreach (IEntityIDMgd id in GetEntities("POLYLINE2D"))
            {
                CdLink link = ObjectSerializer.FromXmlString<CdLink>(GetXmlData(id));
                CADDatoArrayMgd d = new CADDatoArrayMgd();
                d.Add(10);
                id.GetDato(d);
                foreach (CADDatoArrayMgd.CADDato v in d[0].GetArray())
                    link.Vertici.Add(v.GetPunto());
                link.PolyID = id;
                Rami.Add(link);
            }
        }

        /// <summary>
        /// Accende o spegne il layer della rete.
        /// </summary>
        public void OnOff(bool on)
        {
            ITableRecordIDMgd rec;
            if (CADFactory.GetTableUtils().FindTableRecord(out rec, 10051, Layer, null) == 0)
                return;
            CADDatoArrayMgd d = new CADDatoArrayMgd();
            d.Add(62, on ? 1 : 0);
            rec.SetDato(d);
        }

        /// <summary>
        /// Cancella dal disegno tutte le entità della rete, anche quelle della rete 3D, e i loro layer.
        /// </summary>
        public void Erase()
        {
            foreach (string layer in new[] { Layer, Layer + "_3D" })
            {
                foreach (IEntityIDMgd id in FindEntities(layer, null, null))
                    id.Erase();
                ITableRecordIDMgd rec;
                if (CADFactory.GetTableUtils().FindTableRecord(out rec, 10051, layer, null) != 0)
                    rec.Erase();
            }
            Nodi.Clear();
            Rami.Clear();
        }

        /// <summary>
        /// 0 per un nome vuoto, -1 per il nome di un nodo già presente, 1 altrimenti.
        /// </summary>
        public int ControllaNomeNodo(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return 0;
            return Nodi.Any(j => j.Nome == name) ? -1 : 1;
        }

        /// <summary>
        /// I nodi iniziale e finale del ramo (null se mancano).
        /// </summary>
        public void GetLinkJunctions(CdLink link, out CdJunction jIn, out CdJunction jOut)
        {
            jIn = Nodi.FirstOrDefault(j => j.Nome == link.J_in);
            jOut = Nodi.FirstOrDefault(j => j.Nome == link.J_out);
        }

        /// <summary>
        /// Le entità della rete (sul suo layer) di un tipo, o tutte per null.
        /// </summary>
        internal List<IEntityIDMgd> GetEntities(string type)
        {
            return FindEntities(Layer, type, type == null ? null : CdNetManager.APP_NETWORKS);
        }

        /// <summary>
        /// Le entità di un layer, di un tipo e con i dati estesi di un'applicazione (null = qualunque).
        /// </summary>
        internal static List<IEntityIDMgd> FindEntities(string layer, string type, string app)
        {
            CADDatoArrayMgd res = new CADDatoArrayMgd();
            CADDatoArrayMgd filter = new CADDatoArrayMgd();
            filter.Add(8, layer);
            if (type != null)
                filter.Add(5020, type);
            if (app != null)
                filter.Add(1001, app);
            CADFactory.GetEntityUtils().SSGetEntity(res, "_X", null, null, filter, 100000);
            return res.Cast<CADDatoArrayMgd.CADDato>().Select(d => d.GetEntityID()).ToList();
        }

        private static string GetXmlData(IEntityIDMgd id)
        {
            CADDatoArrayMgd xd = new CADDatoArrayMgd();
            id.GetXData(CdNetManager.APP_NETWORKS, xd);
            return xd[1].GetStringa();
        }

        /// <summary>
        /// Scrive nei dati estesi dell'entità il nome dell'elemento e le sue proprietà.
        /// </summary>
        internal static void SetElementData(IEntityIDMgd id, string nome, object element)
        {
            CADDatoArrayMgd xd = new CADDatoArrayMgd();
            xd.Add(1000, nome);
            xd.Add(1000, ObjectSerializer.ToXmlString(element));
            id.SetXData(CdNetManager.APP_NETWORKS, xd);
        }
    }
}
