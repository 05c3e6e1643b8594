// Stand-in for the CAD program's drawing: an in-memory database of entities (handle, type, layer,
// colour, vertices, hatch loops, properties, xdata) and layers, loaded from and written back to a
// plain XML file of its own (see README.md, "The drawing file").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace CadHost
{
    public class HatchLoop
    {
        public int Type;
        public List<double[]> Pts = new List<double[]>();
    }

    public class DwgEntity
    {
        public string Handle;
        public string Type;
        public string Layer = "0";
        public int[] Color = { 255, 255, 255 };
        public int Alpha = 255;
        public List<double[]> Vertices = new List<double[]>();
        public List<HatchLoop> Loops = new List<HatchLoop>();
        public Dictionary<string, string> Props = new Dictionary<string, string>();
        public Dictionary<string, List<object>> XData = new Dictionary<string, List<object>>();

        public string Prop(string name, string def = null)
        {
            string v;
            return Props.TryGetValue(name, out v) ? v : def;
        }

        public double PropD(string name, double def = 0)
        {
            string v = Prop(name);
            return v == null ? def : double.Parse(v, CultureInfo.InvariantCulture);
        }
    }

    public class Layer
    {
        public bool On = true;
        public Dictionary<string, List<object>> XData = new Dictionary<string, List<object>>();
    }

    public class Drawing
    {
        private static readonly string[] Own = { "type", "handle", "layer", "color", "alpha" };
        // colori ACI 1..7
        private static readonly int[][] Aci = { new[] { 255, 0, 0 }, new[] { 255, 255, 0 }, new[] { 0, 255, 0 },
            new[] { 0, 255, 255 }, new[] { 0, 0, 255 }, new[] { 255, 0, 255 }, new[] { 255, 255, 255 } };

        public string Path;
        public List<DwgEntity> Entities = new List<DwgEntity>();
        public Dictionary<string, Layer> Layers = new Dictionary<string, Layer>();
        public Dictionary<string, string> Linetypes = new Dictionary<string, string>();
        /// <summary>Centro (x, y) e ampiezza della vista dopo l'ultimo zoom; null se mai zoomata.</summary>
        public double[] View;
        private int nextHandle = 0x100;
        /// <summary>Il disegno (XML) prima di ciascuno dei comandi che lo hanno cambiato, l'ultimo in cima (per U).</summary>
        public Stack<string> Undo = new Stack<string>();

        public DwgEntity Find(string handle)
        {
            return Entities.FirstOrDefault(e => string.Equals(e.Handle, handle, StringComparison.OrdinalIgnoreCase));
        }

        public DwgEntity Add(DwgEntity e)
        {
            if (string.IsNullOrEmpty(e.Handle))
                e.Handle = (nextHandle++).ToString("X");
            if (!Layers.ContainsKey(e.Layer))
                Layers[e.Layer] = new Layer();
            Entities.Add(e);
            return e;
        }

        public static Drawing Load(string path)
        {
            Drawing d = new Drawing { Path = path };
            if (System.IO.File.Exists(path))
                d.Read(XElement.Load(path));
            return d;
        }

        /// <summary>Sostituisce il contenuto del disegno con quello dato (per U); gli handle nuovi restano oltre i vecchi.</summary>
        public void Read(XElement root)
        {
            Entities.Clear();
            Layers.Clear();
            Linetypes.Clear();
            foreach (XElement l in root.Elements("layer"))
                Layers[(string)l.Attribute("name")] = new Layer { On = (string)l.Attribute("on") != "0", XData = ReadXData(l) };
            XElement view = root.Element("view");
            View = view == null ? null : new[] { (double)view.Attribute("x"), (double)view.Attribute("y"), (double)view.Attribute("size") };
            foreach (XElement l in root.Elements("linetype"))
                Linetypes[(string)l.Attribute("name")] = (string)l.Attribute("description") ?? "";
            foreach (XElement x in root.Elements("entity"))
            {
                DwgEntity e = Add(ReadEntity(x));
                int h;
                if (int.TryParse(e.Handle, NumberStyles.HexNumber, null, out h) && h >= nextHandle)
                    nextHandle = h + 1;
            }
        }

        public static DwgEntity ReadEntity(XElement x)
        {
            DwgEntity e = new DwgEntity
            {
                Type = ((string)x.Attribute("type")).ToUpperInvariant(),
                Handle = (string)x.Attribute("handle"),
                Layer = (string)x.Attribute("layer") ?? "0",
                Alpha = (int?)x.Attribute("alpha") ?? 255,
            };
            string col = (string)x.Attribute("color");
            // A single number is read as a colour index, but only indices 1 to 7 get their own
            // colour here. Every other index becomes grey 128,128,128, including 0 and 256. The
            // CAD program's colour index instead defines a separate colour for each index from 1
            // to 255 and treats 0 and 256 as by block and by layer.
            if (col != null)
                e.Color = col.Contains(",") ? col.Split(',').Select(int.Parse).ToArray()
                    : (int.Parse(col) >= 1 && int.Parse(col) <= 7 ? Aci[int.Parse(col) - 1] : new[] { 128, 128, 128 });
            foreach (XAttribute a in x.Attributes().Where(a => !Own.Contains(a.Name.LocalName)))
                e.Props[a.Name.LocalName] = a.Value;
            e.Vertices = x.Elements("v").Select(ReadPt).ToList();
            foreach (XElement lp in x.Elements("loop"))
                e.Loops.Add(new HatchLoop { Type = (int?)lp.Attribute("type") ?? 7, Pts = lp.Elements("v").Select(ReadPt).ToList() });
            e.XData = ReadXData(x);
            return e;
        }

        public void Save()
        {
            ToXml().Save(Path);
        }

        public XElement ToXml()
        {
            return new XElement("drawing",
                View == null ? null : new XElement("view", new XAttribute("x", Fmt(View[0])), new XAttribute("y", Fmt(View[1])), new XAttribute("size", Fmt(View[2]))),
                Linetypes.Select(l => new XElement("linetype", new XAttribute("name", l.Key), new XAttribute("description", l.Value))),
                Layers.Select(l => new XElement("layer", new XAttribute("name", l.Key), new XAttribute("on", l.Value.On ? 1 : 0), WriteXData(l.Value.XData))),
                Entities.Select(EntityXml));
        }

        public static XElement EntityXml(DwgEntity e)
        {
            return new XElement("entity",
                new XAttribute("type", e.Type), new XAttribute("handle", e.Handle), new XAttribute("layer", e.Layer),
                new XAttribute("color", string.Join(",", e.Color)), new XAttribute("alpha", e.Alpha),
                e.Props.Select(p => new XAttribute(p.Key, p.Value)),
                e.Vertices.Select(WritePt),
                e.Loops.Select(l => new XElement("loop", new XAttribute("type", l.Type), l.Pts.Select(WritePt))),
                WriteXData(e.XData));
        }

        private static Dictionary<string, List<object>> ReadXData(XElement x)
        {
            return x.Elements("xdata").ToDictionary(xd => (string)xd.Attribute("app"), xd => xd.Elements().Select(v => v.Name == "i" ? (object)int.Parse(v.Value)
                : v.Name == "r" ? (object)double.Parse(v.Value, CultureInfo.InvariantCulture) : v.Value).ToList());
        }

        private static IEnumerable<XElement> WriteXData(Dictionary<string, List<object>> xdata)
        {
            return xdata.Select(xd => new XElement("xdata", new XAttribute("app", xd.Key),
                xd.Value.Select(v => new XElement(v is int ? "i" : v is double ? "r" : "s", Fmt(v)))));
        }

        private static string Fmt(object v)
        {
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        // Un vertice di polilinea può portare la curvatura (bulge) del tratto che parte da lui, come quarto valore.
        private static double[] ReadPt(XElement v)
        {
            double[] p = { (double?)v.Attribute("x") ?? 0, (double?)v.Attribute("y") ?? 0, (double?)v.Attribute("z") ?? 0 };
            double b = (double?)v.Attribute("bulge") ?? 0;
            return b == 0 ? p : p.Concat(new[] { b }).ToArray();
        }

        private static XElement WritePt(double[] p)
        {
            return new XElement("v", new XAttribute("x", Fmt(p[0])), new XAttribute("y", Fmt(p[1])), new XAttribute("z", Fmt(p[2])),
                p.Length > 3 ? new XAttribute("bulge", Fmt(p[3])) : null);
        }
    }
}
