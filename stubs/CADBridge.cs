// Stand-in for the maker's CAD bridge (Quatania.CADFactoryMgd, Quatania.CADInterfaceMgd,
// Quatania.GenericDatoMgd, GraphicalTypeMgd): only the members that the plug-ins call, over the
// host stand-in's in-memory drawing (CadHost.Host).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CadHost;

namespace Quatania
{
    public static class GraphicalTypeMgd
    {
        public const int HATCH = 10042;
    }
}

namespace Quatania.GenericDatoMgd
{
    public class Point3DMgd
    {
        public double x;
        public double y;
        public double z;

        public Point3DMgd(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}

namespace Quatania.CADInterfaceMgd
{
    using Quatania.GenericDatoMgd;

    public class CADDatoArrayMgd : IEnumerable
    {
        private readonly List<CADDato> dati = new List<CADDato>();

        public class CADDato
        {
            public int Code;
            public object Value;

            public IEntityIDMgd GetEntityID() { return (IEntityIDMgd)Value; }
            public CADDatoArrayMgd GetArray() { return (CADDatoArrayMgd)Value; }
            public int GetIntero() { return (int)Value; }
            public Point3DMgd GetPunto() { return (Point3DMgd)Value; }
        }

        public void Add(int code) { dati.Add(new CADDato { Code = code }); }
        public void Add(int code, string value) { dati.Add(new CADDato { Code = code, Value = value }); }
        internal void Add(int code, object value) { dati.Add(new CADDato { Code = code, Value = value }); }
        public int GetCount() { return dati.Count; }
        public CADDato this[int index] { get { return dati[index]; } }
        public IEnumerator GetEnumerator() { return dati.GetEnumerator(); }
    }

    public interface IEntityIDMgd
    {
        int GetGraphicalType();
        void GetLayer(ref string layer);
        void GetAsciiHandle(ref string handle);
        int GetDato(CADDatoArrayMgd dati);
    }

    public interface IEntityUtilsMgd
    {
        int SSGetEntity(CADDatoArrayMgd result, string mode, object arg3, object arg4, CADDatoArrayMgd filter, int max);
    }

    public interface IGeneralUtilsMgd
    {
        void Prompt(string msg);
    }

    internal class EntityID : IEntityIDMgd
    {
        internal readonly DwgEntity Ent;

        internal EntityID(DwgEntity ent) { Ent = ent; }

        public int GetGraphicalType() { return Ent.Type == "HATCH" ? GraphicalTypeMgd.HATCH : 0; }
        public void GetLayer(ref string layer) { layer = Ent.Layer; }
        public void GetAsciiHandle(ref string handle) { handle = Ent.Handle; }

        // Riempie i codici richiesti: 10210 i tipi dei contorni del retino, 10 i loro vertici.
        public int GetDato(CADDatoArrayMgd dati)
        {
            foreach (CADDatoArrayMgd.CADDato d in dati)
            {
                CADDatoArrayMgd arr = new CADDatoArrayMgd();
                foreach (HatchLoop l in Ent.Loops)
                {
                    if (d.Code == 10210)
                        arr.Add(d.Code, (object)l.Type);
                    else if (d.Code == 10)
                    {
                        CADDatoArrayMgd pts = new CADDatoArrayMgd();
                        foreach (double[] p in l.Pts)
                            pts.Add(10, (object)new Point3DMgd(p[0], p[1], p[2]));
                        arr.Add(d.Code, (object)pts);
                    }
                }
                d.Value = arr;
            }
            return 1;
        }
    }

    internal class EntityUtils : IEntityUtilsMgd
    {
        // "_X": tutto il disegno, filtrato per tipo di entità (codice 5020).
        public int SSGetEntity(CADDatoArrayMgd result, string mode, object arg3, object arg4, CADDatoArrayMgd filter, int max)
        {
            List<string> types = filter == null ? new List<string>() : filter.Cast<CADDatoArrayMgd.CADDato>()
                .Where(d => d.Code == 5020).Select(d => ((string)d.Value).ToUpperInvariant()).ToList();
            foreach (DwgEntity e in Host.Dwg.Entities.Where(e => types.Count == 0 || types.Contains(e.Type)).Take(max))
                result.Add(0, (object)new EntityID(e));
            return result.GetCount();
        }
    }

    internal class GeneralUtils : IGeneralUtilsMgd
    {
        public void Prompt(string msg) { Host.Message(msg); }
    }
}

namespace Quatania.CADFactoryMgd
{
    using Quatania.CADInterfaceMgd;

    public static class CADFactory
    {
        public static IEntityUtilsMgd GetEntityUtils() { return new EntityUtils(); }
        public static IGeneralUtilsMgd GetGeneralUtils() { return new GeneralUtils(); }
    }
}
