// Stand-in for the CAD program's .NET API (Autodesk.AutoCAD.*): only the members that the plug-ins
// call, over the host stand-in's in-memory drawings (CadHost.Host).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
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

namespace Autodesk.AutoCAD.Colors
{
    public class Color
    {
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public struct ObjectId
    {
        internal string Handle;
    }

    public enum OpenMode { ForRead, ForWrite }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = typeCode;
            Value = value;
        }

        public int TypeCode { get; }
        public object Value { get; }
    }

    public class ResultBuffer
    {
        private readonly TypedValue[] values;

        internal ResultBuffer(TypedValue[] values) { this.values = values; }

        public TypedValue[] AsArray() { return values; }
    }

    public class DBObject
    {
        internal DwgEntity Ent;

        // Come nel CAD: il primo valore è il nome dell'applicazione (1001).
        public ResultBuffer GetXDataForApplication(string applicationName)
        {
            List<object> xd;
            if (!Ent.XData.TryGetValue(applicationName, out xd))
                return null;
            return new ResultBuffer(new[] { new TypedValue(1001, applicationName) }
                .Concat(xd.Select(v => new TypedValue(v is string ? 1000 : v is int ? 1070 : 1040, v))).ToArray());
        }
    }

    public class Entity : DBObject
    {
        public string Layer { get { return Ent.Layer; } }
    }

    public class BlockReference : Entity { }

    public class Polyline2d : Entity { }

    public class Transaction
    {
        internal Drawing Dwg;

        /// <summary>
        /// An unknown handle gives null in this stub, and the open mode is ignored; AutoCAD's
        /// GetObject throws on an invalid id, and its Transaction is also disposable.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            DwgEntity e = Dwg.Find(id.Handle);
            if (e == null)
                return null;
            Entity ent = e.Type == "INSERT" ? new BlockReference() : e.Type == "POLYLINE2D" ? new Polyline2d() : new Entity();
            ent.Ent = e;
            return ent;
        }

        /// <summary>
        /// Empty here, so nothing is rolled back; AutoCAD's Abort undoes the transaction's changes.
        /// </summary>
        public void Abort() { }
    }

    public class TransactionManager
    {
        internal Drawing Dwg;

        public Transaction StartTransaction() { return new Transaction { Dwg = Dwg }; }
    }

    public class Database
    {
        internal Drawing Dwg;

        public TransactionManager TransactionManager { get { return new TransactionManager { Dwg = Dwg }; } }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    using Autodesk.AutoCAD.DatabaseServices;

    public enum PromptStatus { OK, Cancel, Error }

    public class SelectedObject
    {
        public ObjectId ObjectId { get; internal set; }
    }

    public class SelectionSet
    {
        internal List<SelectedObject> Items = new List<SelectedObject>();

        public int Count { get { return Items.Count; } }
        public SelectedObject this[int index] { get { return Items[index]; } }
    }

    public class PromptSelectionResult
    {
        public PromptStatus Status { get; internal set; }
        public SelectionSet Value { get; internal set; }
    }

    public class Editor
    {
        internal List<string> Implied = new List<string>();

        public void WriteMessage(string message)
        {
            Host.Message(message);
        }

        public PromptSelectionResult SelectImplied()
        {
            SelectionSet set = new SelectionSet();
            set.Items.AddRange(Implied.Select(h => new SelectedObject { ObjectId = new ObjectId { Handle = h } }));
            return new PromptSelectionResult { Status = set.Count > 0 ? PromptStatus.OK : PromptStatus.Error, Value = set };
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(string name) { GlobalCommandName = name; }

        public string GlobalCommandName { get; }
    }

    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public class DocumentCollectionEventArgs : EventArgs
    {
        public DocumentCollectionEventArgs(Document doc) { Document = doc; }

        public Document Document { get; }
    }

    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public class DocumentDestroyedEventArgs : EventArgs { }

    public delegate void DocumentDestroyedEventHandler(object sender, DocumentDestroyedEventArgs e);

    public class Document
    {
        internal Drawing Dwg;

        internal Document(Drawing dwg)
        {
            Dwg = dwg;
            Database = new Autodesk.AutoCAD.DatabaseServices.Database { Dwg = dwg };
        }

        public Autodesk.AutoCAD.EditorInput.Editor Editor { get; } = new Autodesk.AutoCAD.EditorInput.Editor();
        public Autodesk.AutoCAD.DatabaseServices.Database Database { get; }

        public event EventHandler ImpliedSelectionChanged;
        public event CommandEventHandler CommandEnded;

        /// <summary>
        /// The three flags are ignored and the command is trimmed before it reaches the host;
        /// AutoCAD honours the flags and the trailing characters of the string.
        /// </summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            Host.Command(command.Trim());
        }

        internal void RaiseImpliedSelectionChanged() { ImpliedSelectionChanged?.Invoke(this, EventArgs.Empty); }
        internal void RaiseCommandEnded(string name) { CommandEnded?.Invoke(this, new CommandEventArgs(name)); }
    }

    public class DocumentCollection
    {
        internal List<Document> Docs = new List<Document>();

        public Document MdiActiveDocument { get; internal set; }

        public event DocumentCollectionEventHandler DocumentBecameCurrent;
        public event DocumentDestroyedEventHandler DocumentDestroyed;

        internal void Open(Drawing dwg)
        {
            Document doc = new Document(dwg);
            Docs.Add(doc);
            MdiActiveDocument = doc;
            DocumentBecameCurrent?.Invoke(this, new DocumentCollectionEventArgs(doc));
        }

        internal void Close()
        {
            Docs.Remove(MdiActiveDocument);
            MdiActiveDocument = Docs.LastOrDefault();
            DocumentDestroyed?.Invoke(this, new DocumentDestroyedEventArgs());
            if (MdiActiveDocument != null)
                DocumentBecameCurrent?.Invoke(this, new DocumentCollectionEventArgs(MdiActiveDocument));
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static Autodesk.AutoCAD.ApplicationServices.DocumentCollection DocumentManager { get; } = new Autodesk.AutoCAD.ApplicationServices.DocumentCollection();
    }
}

namespace Autodesk.AutoCAD.Windows
{
    public enum StateEventIndex { Show, Hide }

    public class PaletteSetStateEventArgs : EventArgs
    {
        public StateEventIndex NewState { get; internal set; }
    }

    /// <summary>Una finestra del CAD: qui un Form non modale.</summary>
    public class Window
    {
        internal readonly Form Form = new Form { Width = 320, Height = 700, ShowInTaskbar = false };

        public bool Visible
        {
            get { return Form.Visible; }
            set { Form.Visible = value; }
        }
    }

    public class PaletteSet : Window
    {
        public PaletteSet(string name)
        {
            Form.Text = name;
        }

        public void Add(string name, Control control)
        {
            control.Name = name;
            control.Dock = DockStyle.Fill;
            Form.Controls.Add(control);
        }

        protected void Remove(string name)
        {
            Form.Controls.RemoveByKey(name);
            if (Form.Controls.Count == 0)
                Visible = false;
        }
    }
}
