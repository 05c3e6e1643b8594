// Part of the host stand-in: the CAD program's own editing commands that the plug-ins react to.
// SELECT <handles> sets the implied (pick-first) selection and raises ImpliedSelectionChanged.
using System;
using System.Linq;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace CadHost
{
    public static class Editing
    {
        /// <summary>Esegue un comando di modifica del CAD; false se il nome non è uno di questi.</summary>
        public static bool Run(string cmd, string arg)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            if (doc == null)
                return false;
            if (cmd == "SELECT")
            {
                doc.Editor.Implied = arg.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Where(h => Host.Dwg.Find(h) != null).Select(h => Host.Dwg.Find(h).Handle).ToList();
                doc.RaiseImpliedSelectionChanged();
            }
            else
                return false;
            return true;
        }
    }
}
