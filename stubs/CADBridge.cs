// Stand-in for the maker's CAD bridge (Quatania.CADFactoryMgd, Quatania.CADInterfaceMgd,
// Quatania.GenericDatoMgd, GraphicalTypeMgd): only the members that the plug-ins call, over the
// host stand-in's in-memory drawing (CadHost.Host). Data codes as the callers use them: 10 points
// (an insertion point, or an array of vertices), 42 bulges of a polyline's vertices, 50 rotation,
// 2 block name, 1 text, 40 height, 3 description (linetype), 6 linetype of an entity, 62 visibility
// of a layer (1 on, 0 off), 5020 entity type, 8 layer, 1001 application of the extended data,
// 10210 hatch loop types. Tables: 10051 layers, 10052 linetypes.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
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
            public int GetIntero() { return System.Convert.ToInt32(Value); }
            public double GetReale() { return System.Convert.ToDouble(Value, CultureInfo.InvariantCulture); }
            public string GetStringa() { return (string)Value; }
            public Point3DMgd GetPunto() { return (Point3DMgd)Value; }
        }

        public CADDatoArrayMgd() { }

        /// <summary>Un solo dato intero (codice 70).</summary>
        public CADDatoArrayMgd(int value, int arg2) { Add(70, value); }

        public void Add(int code) { dati.Add(new CADDato { Code = code }); }
        public void Add(int code, string value) { dati.Add(new CADDato { Code = code, Value = value }); }
        public void Add(int code, int value) { dati.Add(new CADDato { Code = code, Value = value }); }
        public void Add(int code, double value) { dati.Add(new CADDato { Code = code, Value = value }); }
        public void Add(int code, Point3DMgd value) { dati.Add(new CADDato { Code = code, Value = value }); }
        public void Add(int code, CADDatoArrayMgd value) { dati.Add(new CADDato { Code = code, Value = value }); }
        internal void Add(int code, object value) { dati.Add(new CADDato { Code = code, Value = value }); }
        public int GetCount() { return dati.Count; }
        public CADDato this[int index] { get { return dati[index]; } }
        public IEnumerator GetEnumerator() { return dati.GetEnumerator(); }

        internal object Find(int code) { return dati.FirstOrDefault(d => d.Code == code)?.Value; }
    }

    public interface IEntityIDMgd
    {
        int GetGraphicalType();
        void GetLayer(ref string layer);
        void GetAsciiHandle(ref string handle);
        int GetDato(CADDatoArrayMgd dati);
        int SetDato(CADDatoArrayMgd dati);
        void GetXData(string app, CADDatoArrayMgd dati);
        void SetXData(string app, CADDatoArrayMgd dati);
        object GetCopiaAs(int graphicalType);
        void Erase();
    }

    /// <summary>Chi vuole sapere delle modifiche dell'utente alle entità: evento 0 cancellata (o
    /// ripristinata da U), 1 copiata (la copia), 2 modificata; cmd il comando del CAD.</summary>
    public interface IUpdateObserverMgd
    {
        void Update(IEntityIDMgd id, int evento, string cmd);
    }

    public interface IPolylineIDMgd
    {
        void GetVertexes(CADDatoArrayMgd dati);
    }

    public interface IBlockRefIDMgd
    {
        void GetDato(CADDatoArrayMgd dati);
    }

    public interface IEntityUtilsMgd
    {
        int SSGetEntity(CADDatoArrayMgd result, string mode, object arg3, object arg4, CADDatoArrayMgd filter, int max);
        IEntityIDMgd CreateBlockRef(string blockName, string layer, Point3DMgd ins, double rotation);
        IEntityIDMgd CreatePolyline(int graphicalType, CADDatoArrayMgd vertices, string layer, string lineType);
        IEntityIDMgd CreateText(string text, string layer, Point3DMgd ins, double height, double rotation);
        IEntityIDMgd CreateSolid(string layer, CADDatoArrayMgd dati);
    }

    public interface IGeneralUtilsMgd
    {
        void Prompt(string msg);
        void SendToExecute(string cmd);
        void LockCurDoc(bool doLock);
        void SetVar(string name, CADDatoArrayMgd value);
        int GetPoint(string msg, out Point3DMgd pt);
        int GetEntity(string msg, out IEntityIDMgd id, out Point3DMgd pickPt);
        int GetString(string msg, out string value);
        int GetReal(string msg, out double value);
        void Zoom(Point3DMgd min, Point3DMgd max);
        void AddUpdateObserver(IUpdateObserverMgd observer, string xdataApp);
        void RemoveUpdateObserver(IUpdateObserverMgd observer);
    }

    public interface ITableRecordIDMgd
    {
        void GetDato(CADDatoArrayMgd dati);
        void SetDato(CADDatoArrayMgd dati);
        void GetXData(string app, CADDatoArrayMgd dati);
        void SetXData(string app, CADDatoArrayMgd dati);
        void Erase();
    }

    public interface ITableUtilsMgd
    {
        void FindTableRecordsByNamePrefix(CADDatoArrayMgd result, int tableType, string prefix, object arg4);
        int FindTableRecord(out ITableRecordIDMgd record, int tableType, string name, object arg4);
        ITableRecordIDMgd CreateTableRecord(int tableType, string name);
    }

    internal static class Codes
    {
        // tipi grafici delle entità
        internal static readonly Dictionary<string, int> Types = new Dictionary<string, int>
        {
            { "POLYLINE2D", 10022 }, { "INSERT", 10032 }, { "HATCH", GraphicalTypeMgd.HATCH }, { "TEXT", 10012 },
            { "POLYLINE3D", 10024 }, { "LWPOLYLINE", 10026 }, { "3DSOLID", 10062 },
        };
        // famiglia delle copie (GetCopiaAs) e dei tipi delle polilinee create
        internal static readonly Dictionary<int, string> Copies = new Dictionary<int, string>
        {
            { 10001, "POLYLINE2D" }, { 10002, "INSERT" }, { 10003, "POLYLINE3D" }, { 10004, "LWPOLYLINE" },
        };

        internal static Point3DMgd P(double[] v) { return new Point3DMgd(v[0], v[1], v[2]); }
        internal static double[] V(Point3DMgd p) { return new[] { p.x, p.y, p.z }; }

        internal static void ReadXData(Dictionary<string, List<object>> xdata, string app, CADDatoArrayMgd dati)
        {
            List<object> xd;
            if (xdata.TryGetValue(app, out xd))
                foreach (object v in xd)
                    dati.Add(v is string ? 1000 : v is int ? 1070 : 1040, v);
        }

        internal static void WriteXData(Dictionary<string, List<object>> xdata, string app, CADDatoArrayMgd dati)
        {
            xdata[app] = dati.Cast<CADDatoArrayMgd.CADDato>().Select(d => d.Value).ToList();
        }
    }

    internal class EntityID : IEntityIDMgd, IPolylineIDMgd, IBlockRefIDMgd
    {
        internal readonly DwgEntity Ent;

        internal EntityID(DwgEntity ent) { Ent = ent; }

        public override bool Equals(object obj) { return obj is EntityID && ((EntityID)obj).Ent == Ent; }
        public override int GetHashCode() { return Ent.GetHashCode(); }

        public int GetGraphicalType() { int t; return Codes.Types.TryGetValue(Ent.Type, out t) ? t : 0; }
        public void GetLayer(ref string layer) { layer = Ent.Layer; }
        public void GetAsciiHandle(ref string handle) { handle = Ent.Handle; }
        public object GetCopiaAs(int graphicalType) { string t; return Codes.Copies.TryGetValue(graphicalType, out t) && t == Ent.Type ? this : null; }
        public void GetVertexes(CADDatoArrayMgd dati) { GetDato(dati); }
        void IBlockRefIDMgd.GetDato(CADDatoArrayMgd dati) { GetDato(dati); }
        public void GetXData(string app, CADDatoArrayMgd dati) { Codes.ReadXData(Ent.XData, app, dati); }
        public void SetXData(string app, CADDatoArrayMgd dati) { Codes.WriteXData(Ent.XData, app, dati); }
        public void Erase() { Host.Dwg.Entities.Remove(Ent); }

        // Riempie i codici richiesti: 10 il punto d'inserimento o i vertici (i contorni per i
        // retini), 42 le curvature dei vertici, 50 la rotazione, 2 il nome del blocco, 1 il testo,
        // 10210 i tipi dei contorni.
        public int GetDato(CADDatoArrayMgd dati)
        {
            foreach (CADDatoArrayMgd.CADDato d in dati)
            {
                if (d.Code == 10 && Ent.Type == "HATCH")
                {
                    CADDatoArrayMgd arr = new CADDatoArrayMgd();
                    foreach (HatchLoop l in Ent.Loops)
                        arr.Add(10, Points(l.Pts));
                    d.Value = arr;
                }
                else if (d.Code == 10210)
                {
                    CADDatoArrayMgd arr = new CADDatoArrayMgd();
                    foreach (HatchLoop l in Ent.Loops)
                        arr.Add(10210, l.Type);
                    d.Value = arr;
                }
                else if (d.Code == 10)
                    d.Value = Ent.Type == "INSERT" || Ent.Type == "TEXT" ? (object)Codes.P(Ent.Vertices[0]) : Points(Ent.Vertices);
                else if (d.Code == 42)
                {
                    CADDatoArrayMgd arr = new CADDatoArrayMgd();
                    foreach (double[] v in Ent.Vertices)
                        arr.Add(42, v.Length > 3 ? v[3] : 0.0);
                    d.Value = arr;
                }
                else if (d.Code == 50 || d.Code == 40)
                    d.Value = Ent.PropD(d.Code == 50 ? "rotation" : "height");
                else if (d.Code == 2 || d.Code == 1)
                    d.Value = Ent.Prop(d.Code == 2 ? "name" : "text", "");
            }
            return 1;
        }

        public int SetDato(CADDatoArrayMgd dati)
        {
            foreach (CADDatoArrayMgd.CADDato d in dati)
            {
                if (d.Code == 10 && d.Value is Point3DMgd)
                    Ent.Vertices = new List<double[]> { Codes.V((Point3DMgd)d.Value) };
                else if (d.Code == 10)
                    Ent.Vertices = ((CADDatoArrayMgd)d.Value).Cast<CADDatoArrayMgd.CADDato>().Select(p => Codes.V(p.GetPunto())).ToList();
                else if (d.Code == 50 || d.Code == 40)
                    Ent.Props[d.Code == 50 ? "rotation" : "height"] = d.GetReale().ToString("R", CultureInfo.InvariantCulture);
                else if (d.Code == 2 || d.Code == 1)
                    Ent.Props[d.Code == 2 ? "name" : "text"] = d.GetStringa();
                else if (d.Code == 6)
                    Ent.Props["linetype"] = d.GetStringa() ?? "";
            }
            return 1;
        }

        private static CADDatoArrayMgd Points(List<double[]> pts)
        {
            CADDatoArrayMgd arr = new CADDatoArrayMgd();
            foreach (double[] p in pts)
                arr.Add(10, Codes.P(p));
            return arr;
        }
    }

    internal class EntityUtils : IEntityUtilsMgd
    {
        // "_X": tutto il disegno; altrimenti chiede gli oggetti all'utente (arg3: il messaggio).
        // Il filtro sceglie per tipo (5020), layer (8) e applicazione dei dati estesi (1001).
        public int SSGetEntity(CADDatoArrayMgd result, string mode, object arg3, object arg4, CADDatoArrayMgd filter, int max)
        {
            List<CADDatoArrayMgd.CADDato> f = filter == null ? new List<CADDatoArrayMgd.CADDato>() : filter.Cast<CADDatoArrayMgd.CADDato>().ToList();
            IEnumerable<DwgEntity> ents = Host.Dwg.Entities;
            if (mode != "_X")
            {
                string answer = Host.Prompt((arg3 as string) ?? "Seleziona oggetti (handle separati da spazi, ALL per tutti): ");
                if (answer == null)
                    return 0;
                ents = answer.Equals("ALL", System.StringComparison.OrdinalIgnoreCase) ? ents.Where(e => Host.Dwg.Layers[e.Layer].On)
                    : answer.Split(new[] { ' ', ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(Host.Dwg.Find).Where(e => e != null);
            }
            foreach (DwgEntity e in ents.Where(e => Match(e, f)).Take(max).ToList())
                result.Add(0, (object)new EntityID(e));
            return result.GetCount();
        }

        private static bool Match(DwgEntity e, List<CADDatoArrayMgd.CADDato> f)
        {
            System.Func<int, IEnumerable<string>> of = code => f.Where(d => d.Code == code).Select(d => ((string)d.Value).ToUpperInvariant());
            return (!of(5020).Any() || of(5020).Contains(e.Type)) && (!of(8).Any() || of(8).Contains(e.Layer.ToUpperInvariant()))
                && (!of(1001).Any() || e.XData.Keys.Any(k => of(1001).Contains(k.ToUpperInvariant())));
        }

        private static IEntityIDMgd Add(DwgEntity e)
        {
            return new EntityID(Host.Dwg.Add(e));
        }

        public IEntityIDMgd CreateBlockRef(string blockName, string layer, Point3DMgd ins, double rotation)
        {
            DwgEntity e = new DwgEntity { Type = "INSERT", Layer = layer, Vertices = { Codes.V(ins) } };
            e.Props["name"] = blockName;
            e.Props["rotation"] = rotation.ToString("R", CultureInfo.InvariantCulture);
            return Add(e);
        }

        public IEntityIDMgd CreatePolyline(int graphicalType, CADDatoArrayMgd vertices, string layer, string lineType)
        {
            DwgEntity e = new DwgEntity { Type = Codes.Copies[graphicalType], Layer = layer };
            e.Vertices = vertices.Cast<CADDatoArrayMgd.CADDato>().Select(p => Codes.V(p.GetPunto())).ToList();
            if (!string.IsNullOrEmpty(lineType))
                e.Props["linetype"] = lineType;
            return Add(e);
        }

        public IEntityIDMgd CreateText(string text, string layer, Point3DMgd ins, double height, double rotation)
        {
            DwgEntity e = new DwgEntity { Type = "TEXT", Layer = layer, Vertices = { Codes.V(ins) } };
            e.Props["text"] = text;
            e.Props["height"] = height.ToString("R", CultureInfo.InvariantCulture);
            e.Props["rotation"] = rotation.ToString("R", CultureInfo.InvariantCulture);
            return Add(e);
        }

        // Un solido 3D senza modellatore: registra la primitiva (codice 1) e le sue misure (codice 40
        // con nome 1000 a coppie) e i punti che la posizionano (codice 10).
        public IEntityIDMgd CreateSolid(string layer, CADDatoArrayMgd dati)
        {
            DwgEntity e = new DwgEntity { Type = "3DSOLID", Layer = layer };
            string name = null;
            foreach (CADDatoArrayMgd.CADDato d in dati)
            {
                if (d.Code == 1)
                    e.Props["primitive"] = d.GetStringa();
                else if (d.Code == 1000)
                    name = d.GetStringa();
                else if (d.Code == 40 && name != null)
                    e.Props[name] = d.GetReale().ToString("R", CultureInfo.InvariantCulture);
                else if (d.Code == 10)
                    e.Vertices.Add(Codes.V(d.GetPunto()));
            }
            return Add(e);
        }
    }

    internal class GeneralUtils : IGeneralUtilsMgd
    {
        // gli osservatori, ciascuno con l'applicazione dei dati estesi delle entità che segue
        private static readonly List<KeyValuePair<IUpdateObserverMgd, string>> observers = new List<KeyValuePair<IUpdateObserverMgd, string>>();

        public void AddUpdateObserver(IUpdateObserverMgd observer, string xdataApp) { observers.Add(new KeyValuePair<IUpdateObserverMgd, string>(observer, xdataApp)); }

        public void RemoveUpdateObserver(IUpdateObserverMgd observer) { observers.RemoveAll(o => o.Key == observer); }

        /// <summary>Avvisa gli osservatori che seguono i dati estesi dell'entità; un errore di uno è stampato.</summary>
        public static void Notify(DwgEntity e, int evento, string cmd)
        {
            foreach (KeyValuePair<IUpdateObserverMgd, string> o in observers.Where(o => e.XData.ContainsKey(o.Value)).ToList())
            {
                try { o.Key.Update(new EntityID(e), evento, cmd); }
                catch (System.Exception ex) { Host.Out.WriteLine("Errore: " + ex); }
            }
        }

        public void Prompt(string msg) { Host.Message(msg); }

        public void SendToExecute(string cmd) { Host.Pending.Add(cmd.Trim().TrimStart('_')); }

        public void LockCurDoc(bool doLock) { }

        public void SetVar(string name, CADDatoArrayMgd value)
        {
            Host.SysVars[name] = value[0].Value;
            Host.Message("\n" + name + " = " + value[0].Value + "\n");
        }

        // Risposta: il punto "x,y[,z]", o l'handle di un'entità: il punto preso su di essa con lo
        // snap al punto d'inserimento (il primo vertice).
        public int GetPoint(string msg, out Point3DMgd pt)
        {
            pt = null;
            string s = Host.Prompt(msg);
            DwgEntity e = s == null ? null : Host.Dwg.Find(s);
            double[] v = s == null ? null : e != null && e.Vertices.Count > 0 ? e.Vertices[0] : ParsePoint(s);
            if (v != null)
                pt = Codes.P(v);
            return pt == null ? 0 : 1;
        }

        // Risposta: l'handle dell'entità, seguito a piacere dal punto di selezione "x,y[,z]".
        public int GetEntity(string msg, out IEntityIDMgd id, out Point3DMgd pickPt)
        {
            id = null;
            pickPt = null;
            string s = Host.Prompt(msg);
            if (s == null)
                return 0;
            string[] w = s.Split(new[] { ' ' }, 2, System.StringSplitOptions.RemoveEmptyEntries);
            DwgEntity e = Host.Dwg.Find(w[0]);
            if (e == null)
                return 0;
            id = new EntityID(e);
            double[] v = w.Length > 1 ? ParsePoint(w[1]) : null;
            pickPt = Codes.P(v ?? e.Vertices.Concat(e.Loops.SelectMany(l => l.Pts)).FirstOrDefault() ?? new double[3]);
            return 1;
        }

        public int GetString(string msg, out string value)
        {
            value = Host.Prompt(msg);
            return value == null ? 0 : 1;
        }

        public int GetReal(string msg, out double value)
        {
            string s = Host.Prompt(msg);
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? 1 : 0;
        }

        public void Zoom(Point3DMgd min, Point3DMgd max)
        {
            Host.View = new[] { (min.x + max.x) / 2, (min.y + max.y) / 2, System.Math.Max(max.x - min.x, max.y - min.y) };
            Host.Message(string.Format(CultureInfo.InvariantCulture, "\nVista: centro {0:0.###},{1:0.###}, ampiezza {2:0.###}\n", Host.View[0], Host.View[1], Host.View[2]));
        }

        internal static double[] ParsePoint(string s)
        {
            double[] v = new double[3];
            string[] p = s.Split(',');
            if (p.Length < 2 || p.Length > 3)
                return null;
            for (int i = 0; i < p.Length; i++)
                if (!double.TryParse(p[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]))
                    return null;
            return v;
        }
    }

    internal class TableRecordID : ITableRecordIDMgd
    {
        internal int Table;
        internal string Name;

        public void GetDato(CADDatoArrayMgd dati)
        {
            foreach (CADDatoArrayMgd.CADDato d in dati)
                d.Value = d.Code == 3 ? (object)Host.Dwg.Linetypes[Name] : d.Code == 62 ? (object)(Host.Dwg.Layers[Name].On ? 1 : 0) : null;
        }

        public void SetDato(CADDatoArrayMgd dati)
        {
            object on = dati.Find(62);
            if (on != null && Table == 10051)
                Host.Dwg.Layers[Name].On = System.Convert.ToInt32(on) != 0;
        }

        public void GetXData(string app, CADDatoArrayMgd dati) { Codes.ReadXData(Host.Dwg.Layers[Name].XData, app, dati); }
        public void SetXData(string app, CADDatoArrayMgd dati) { Codes.WriteXData(Host.Dwg.Layers[Name].XData, app, dati); }

        public void Erase()
        {
            if (Table == 10051)
                Host.Dwg.Layers.Remove(Name);
            else
                Host.Dwg.Linetypes.Remove(Name);
        }
    }

    internal class TableUtils : ITableUtilsMgd
    {
        private static IEnumerable<string> Names(int tableType)
        {
            return tableType == 10051 ? Host.Dwg.Layers.Keys : tableType == 10052 ? new[] { "ByBlock", "ByLayer" }.Concat(Host.Dwg.Linetypes.Keys) : new string[0];
        }

        public void FindTableRecordsByNamePrefix(CADDatoArrayMgd result, int tableType, string prefix, object arg4)
        {
            foreach (string n in Names(tableType).Where(n => n.StartsWith(prefix, System.StringComparison.OrdinalIgnoreCase)).ToList())
                result.Add(2, n);
        }

        public int FindTableRecord(out ITableRecordIDMgd record, int tableType, string name, object arg4)
        {
            string found = Names(tableType).FirstOrDefault(n => string.Equals(n, name, System.StringComparison.OrdinalIgnoreCase));
            record = found == null ? null : new TableRecordID { Table = tableType, Name = found };
            return found == null ? 0 : 1;
        }

        public ITableRecordIDMgd CreateTableRecord(int tableType, string name)
        {
            if (tableType == 10051 && !Host.Dwg.Layers.ContainsKey(name))
                Host.Dwg.Layers[name] = new Layer();
            else if (tableType == 10052 && !Host.Dwg.Linetypes.ContainsKey(name))
                Host.Dwg.Linetypes[name] = name;
            return new TableRecordID { Table = tableType, Name = name };
        }
    }
}

namespace Quatania.CADFactoryMgd
{
    using Quatania.CADInterfaceMgd;

    public static class CADFactory
    {
        public static IEntityUtilsMgd GetEntityUtils() { return new EntityUtils(); }
        public static IGeneralUtilsMgd GetGeneralUtils() { return new GeneralUtils(); }
        public static ITableUtilsMgd GetTableUtils() { return new TableUtils(); }
    }
}
