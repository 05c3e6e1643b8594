// Stand-in for the CAD program's selection as the native library GestioneDbAcad.arx hands it to
// part 003: SelezionaEntita calls back here; the host prompts for the entities and packs them,
// per kind, as native arrays of points (layout of EntitaMgd / PuntoMgd) in CoTaskMem memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace CadHost
{
    public static class Selection
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct Punto
        {
            public double x, y, z;
            [MarshalAs(UnmanagedType.LPWStr)] public string layer;
            [MarshalAs(UnmanagedType.LPWStr)] public string desc;
            public int blue, green, red, alpha;
            public int nVertPoly;
        }

        public delegate int SelCallback(out IntPtr structPtr);

        [DllImport("GestioneDbAcad.arx")]
        private static extern void RegistraSelezione(SelCallback cb);

        // ordine dei tipi come in EntitaMgd
        private static readonly string[] Kinds = { "POINT", "LINE", "POLYLINE2D", "LWPOLYLINE", "POLYLINE3D", "3DFACE", "TEXT", "MTEXT", "INSERT", "HATCH" };
        private static readonly SelCallback callback = Select;

        public static void Register()
        {
            RegistraSelezione(callback);
        }

        /// <summary>Chiede gli oggetti (handle separati da spazi, o ALL) e li impacchetta; 0 se annullato.</summary>
        public static int Select(out IntPtr structPtr)
        {
            structPtr = IntPtr.Zero;
            // Entities are chosen only by typing their handles or ALL, not by picking them in the
            // drawing as the CAD program's own selection prompt allows.
            string answer = Host.Prompt("Seleziona oggetti (handle separati da spazi, ALL per tutti): ");
            if (answer == null)
                return 0;
            List<DwgEntity> sel = answer.Equals("ALL", StringComparison.OrdinalIgnoreCase)
                ? Host.Dwg.Entities.Where(e => Host.Dwg.Layers[e.Layer].On).ToList()
                : answer.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(Host.Dwg.Find).Where(e => e != null).ToList();
            int size = Marshal.SizeOf(typeof(Punto));
            structPtr = Marshal.AllocCoTaskMem(PointersOffset + Kinds.Length * IntPtr.Size);
            for (int k = 0; k < Kinds.Length; k++)
            {
                List<Punto> pts = sel.Where(e => e.Type == Kinds[k]).SelectMany(Pack).ToList();
                IntPtr buf = pts.Count == 0 ? IntPtr.Zero : Marshal.AllocCoTaskMem(size * pts.Count);
                for (int i = 0; i < pts.Count; i++)
                    Marshal.StructureToPtr(pts[i], buf + i * size, false);
                Marshal.WriteInt32(structPtr, k * 4, pts.Count);
                Marshal.WriteIntPtr(structPtr, PointersOffset + k * IntPtr.Size, buf);
            }
            return 1;
        }

        private static int PointersOffset
        {
            get { return (Kinds.Length * 4 + IntPtr.Size - 1) / IntPtr.Size * IntPtr.Size; }
        }

        private static IEnumerable<Punto> Pack(DwgEntity e)
        {
            Punto p = new Punto { layer = e.Layer, red = e.Color[0], green = e.Color[1], blue = e.Color[2], alpha = e.Alpha };
            if (e.Type == "HATCH")
            {
                double[] first = e.Loops.SelectMany(l => l.Pts).FirstOrDefault() ?? new double[3];
                p.x = first[0];
                p.y = first[1];
                p.z = e.PropD("elevation");
                p.desc = e.Handle;
                yield return p;
                yield break;
            }
            p.desc = e.Type == "INSERT" ? e.Prop("text", e.Prop("name", "")) : e.Prop("text", "");
            for (int i = 0; i < e.Vertices.Count; i++)
            {
                p.x = e.Vertices[i][0];
                p.y = e.Vertices[i][1];
                p.z = e.Vertices[i][2];
                p.nVertPoly = i;
                yield return p;
            }
        }
    }
}
