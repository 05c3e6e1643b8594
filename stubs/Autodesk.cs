// Stand-in for the CAD program's .NET API (Autodesk.AutoCAD.*): only the members that the plug-ins
// call, over the host stand-in's in-memory drawing (CadHost.Host).
using System;
using CadHost;

namespace Autodesk.AutoCAD.Runtime
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
        {
            GlobalName = globalName;
        }

        public string GlobalName { get; }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        public void WriteMessage(string message)
        {
            Host.Message(message);
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class Document
    {
        public Autodesk.AutoCAD.EditorInput.Editor Editor { get; } = new Autodesk.AutoCAD.EditorInput.Editor();
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; } = new Document();
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static Autodesk.AutoCAD.ApplicationServices.DocumentCollection DocumentManager { get; } = new Autodesk.AutoCAD.ApplicationServices.DocumentCollection();
    }
}
