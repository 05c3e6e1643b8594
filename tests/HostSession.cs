using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CadHost;
using Quatania.PaletteNets;

namespace Quatania.Tests
{
    /// <summary>Runs command lines in the host stand-in, as a user types them, on a drawing file of the test.</summary>
    public static class HostSession
    {
        public static string Dir(string prefix)
        {
            string dir = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Run(string drawing, params string[] lines)
        {
            StringWriter output = new StringWriter();
            Host.Out = output;
            Host.Open(drawing);
            Host.Run(new StringReader(string.Join("\n", lines) + "\n"));
            return output.ToString();
        }

        /// <summary>The layer of a net, with its name and type in the extended data.</summary>
        public static XElement NetLayer(string name, string type)
        {
            return new XElement("layer", new XAttribute("name", CdNetManager.LAYER_NET_PREFIX + name), new XAttribute("on", 1), XData(name, type));
        }

        /// <summary>
        /// An entity of the drawing file with vertices "x,y,z x,y,z ..." and, for a net element, its
        /// name and properties in the extended data; further attributes follow.
        /// </summary>
        public static XElement Entity(string type, string handle, string layer, object element, string vertices, params XAttribute[] attributes)
        {
            return new XElement("entity", new XAttribute("type", type), handle == null ? null : new XAttribute("handle", handle), new XAttribute("layer", layer), attributes,
                vertices.Split(' ').Select(v => v.Split(',')).Select(v => new XElement("v", new XAttribute("x", v[0]), new XAttribute("y", v[1]), new XAttribute("z", v[2]))),
                element == null ? null : XData((string)element.GetType().GetProperty("Nome").GetValue(element), ObjectSerializer.ToXmlString(element)));
        }

        private static XElement XData(params string[] values)
        {
            return new XElement("xdata", new XAttribute("app", CdNetManager.APP_NETWORKS), values.Select(v => new XElement("s", v)));
        }

        /// <summary>Closes the palettes and the drawings that a test left open.</summary>
        public static void End()
        {
            Host.Run(new StringReader("CLICK tsb_exit\n" + string.Concat(Enumerable.Repeat("CLOSE\n", 5))));
        }
    }
}
