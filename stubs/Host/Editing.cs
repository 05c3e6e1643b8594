// Part of the host stand-in: the CAD program's own editing commands that the plug-ins react to.
// SELECT <handles> sets the implied (pick-first) selection and raises ImpliedSelectionChanged.
// ERASE <handles>, MOVE <handles> <dx,dy[,dz]>, COPY <handles> <dx,dy[,dz]>,
// GRIP_STRETCH <handle> <vertex index> <x,y[,z]> and U (back to the drawing before the last command
// that changed it) notify the registered observers (IUpdateObserverMgd) as the CAD program does:
// ERASE and U event 0, COPY event 1 for each copy, MOVE and GRIP_STRETCH event 2; then CommandEnded.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Quatania.CADInterfaceMgd;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace CadHost
{
    public static class Editing
    {
        private static readonly string[] Commands = { "ERASE", "MOVE", "COPY", "GRIP_STRETCH", "U" };

        /// <summary>Esegue un comando di modifica del CAD; false se il nome non è uno di questi.</summary>
        public static bool Run(string cmd, string arg)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            if (doc == null)
                return false;
            string[] w = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (cmd == "SELECT")
            {
                doc.Editor.Implied = arg.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Where(h => Host.Dwg.Find(h) != null).Select(h => Host.Dwg.Find(h).Handle).ToList();
                doc.RaiseImpliedSelectionChanged();
                return true;
            }
            else if (!Commands.Contains(cmd))
                return false;
            else if (cmd == "ERASE")
            {
                List<DwgEntity> ents = Entities(w);
                ents.ForEach(e => Host.Dwg.Entities.Remove(e));
                ents.ForEach(e => GeneralUtils.Notify(e, 0, cmd));
            }
            else if (cmd == "MOVE" || cmd == "COPY")
            {
                double[] d = w.Length > 1 ? GeneralUtils.ParsePoint(w.Last()) : null;
                if (d == null)
                    Host.Out.WriteLine("Spostamento non valido: " + arg);
                else
                {
                    List<DwgEntity> ents = Entities(w.Take(w.Length - 1));
                    if (cmd == "COPY")
                        ents = ents.Select(e => Host.Dwg.Add(Copy(e))).ToList();
                    foreach (double[] p in ents.SelectMany(e => e.Vertices.Concat(e.Loops.SelectMany(l => l.Pts))))
                        for (int i = 0; i < 3; i++)
                            p[i] += d[i];
                    ents.ForEach(e => GeneralUtils.Notify(e, cmd == "COPY" ? 1 : 2, cmd));
                }
            }
            else if (cmd == "GRIP_STRETCH")
            {
                DwgEntity e = w.Length == 3 ? Host.Dwg.Find(w[0]) : null;
                int i;
                double[] p = e == null ? null : GeneralUtils.ParsePoint(w[2]);
                if (p == null || !int.TryParse(w[1], out i) || i < 0 || i >= e.Vertices.Count)
                    Host.Out.WriteLine("Uso: GRIP_STRETCH <handle> <indice del vertice> <x,y[,z]>");
                else
                {
                    // senza z il vertice resta alla sua quota
                    e.Vertices[i][0] = p[0];
                    e.Vertices[i][1] = p[1];
                    if (w[2].Count(c => c == ',') == 2)
                        e.Vertices[i][2] = p[2];
                    GeneralUtils.Notify(e, 2, cmd);
                }
            }
            else
                Undo();
            doc.RaiseCommandEnded(cmd);
            return true;
        }

        private static List<DwgEntity> Entities(IEnumerable<string> handles)
        {
            return handles.Select(Host.Dwg.Find).Where(e => e != null).Distinct().ToList();
        }

        private static DwgEntity Copy(DwgEntity e)
        {
            DwgEntity c = Drawing.ReadEntity(Drawing.EntityXml(e));
            c.Handle = null;
            return c;
        }

        // Ripristina il disegno di prima dell'ultimo comando che lo ha cambiato e avvisa gli
        // osservatori delle entità tornate, tolte o cambiate.
        private static void Undo()
        {
            Drawing dwg = Host.Dwg;
            if (dwg.Undo.Count == 0)
            {
                Host.Message("Niente da annullare\n");
                return;
            }
            Dictionary<string, DwgEntity> old = dwg.Entities.ToDictionary(e => e.Handle);
            Dictionary<string, string> oldXml = old.ToDictionary(o => o.Key, o => Drawing.EntityXml(o.Value).ToString());
            dwg.Read(XElement.Parse(dwg.Undo.Pop()));
            List<DwgEntity> changed = dwg.Entities.Where(e => !oldXml.ContainsKey(e.Handle) || oldXml[e.Handle] != Drawing.EntityXml(e).ToString()).ToList();
            changed.AddRange(old.Values.Where(e => dwg.Find(e.Handle) == null));
            changed.ForEach(e => GeneralUtils.Notify(e, 0, "U"));
            Host.Message("Annullato l'ultimo comando\n");
        }
    }
}
