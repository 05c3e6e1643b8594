// Stand-in for the CAD program itself: loads the drawing, reads the command line from standard
// input (NETLOAD, the loaded plug-ins' commands, answers to prompts and to dialogs), writes the
// drawing back after each command. No engine, no graphics: see README.md, "The host".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace CadHost
{
    public static class Host
    {
        public static bool Started;
        public static Dictionary<string, object> SysVars = new Dictionary<string, object>();
        /// <summary>Comandi mandati in esecuzione dai plug-in, eseguiti alla fine del comando corrente.</summary>
        public static List<string> Pending = new List<string>();
        /// <summary>Centro (x, y) e ampiezza della vista del disegno attivo dopo l'ultimo zoom.</summary>
        public static double[] View
        {
            get { return Dwg?.View; }
            set { Dwg.View = value; }
        }
        public static TextReader In = Console.In;
        public static TextWriter Out = Console.Out;
        private static readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();
        private static Timer dialogTimer;
        private static bool pending;

        [STAThread]
        public static int Main(string[] args)
        {
            Open(args.Length > 0 ? args[0] : "drawing.xml");
            Run(Console.In);
            return 0;
        }

        /// <summary>Il disegno del documento attivo.</summary>
        public static Drawing Dwg
        {
            get { return AcadApp.DocumentManager.MdiActiveDocument?.Dwg; }
        }

        /// <summary>Apre un disegno e ne fa il documento attivo.</summary>
        public static void Open(string path)
        {
            Started = true;
            AcadApp.DocumentManager.Open(Drawing.Load(Path.GetFullPath(path)));
            Selection.Register();
            if (dialogTimer == null)
            {
                dialogTimer = new Timer { Interval = 50 };
                dialogTimer.Tick += DialogTick;
                dialogTimer.Start();
            }
        }

        /// <summary>Esegue le righe di comando fino alla fine dell'input.</summary>
        public static void Run(TextReader input)
        {
            In = input;
            string line;
            while ((line = In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line.Equals("QUIT", StringComparison.OrdinalIgnoreCase))
                    break;
                Command(line);
            }
        }

        public static void Command(string line)
        {
            string[] w = line.Split(new[] { ' ' }, 2);
            MethodInfo m;
            Out.WriteLine("Comando: " + line);
            string arg = w.Length > 1 ? w[1].Trim().Trim('"') : "";
            Drawing before = Dwg;
            string snapshot = before?.ToXml().ToString();
            if (w[0].Equals("NETLOAD", StringComparison.OrdinalIgnoreCase) && w.Length > 1)
                NetLoad(arg);
            else if (w[0].Equals("OPEN", StringComparison.OrdinalIgnoreCase) && w.Length > 1)
                Open(arg);
            else if (w[0].Equals("CLOSE", StringComparison.OrdinalIgnoreCase))
            {
                if (Dwg != null)
                    AcadApp.DocumentManager.Close();
                return;
            }
            else if (Ui.Run(w[0].ToUpperInvariant(), arg) || Editing.Run(w[0].ToUpperInvariant(), arg))
                Application.DoEvents();
            else if (commands.TryGetValue(w[0], out m))
            {
                try
                {
                    object target = null;
                    if (!m.IsStatic && !instances.TryGetValue(m.DeclaringType, out target))
                        instances[m.DeclaringType] = target = Activator.CreateInstance(m.DeclaringType);
                    m.Invoke(target, null);
                }
                catch (TargetInvocationException ex)
                {
                    Out.WriteLine("Errore: " + ex.InnerException);
                }
                Application.DoEvents();
                AcadApp.DocumentManager.MdiActiveDocument?.RaiseCommandEnded(w[0].ToUpperInvariant());
            }
            else
            {
                Out.WriteLine("Comando sconosciuto: \"" + w[0] + "\"");
                return;
            }
            Dwg?.Save();
            // per U: il disegno com'era prima di un comando che lo ha cambiato
            if (before != null && before == Dwg && !w[0].Equals("U", StringComparison.OrdinalIgnoreCase) && Dwg.ToXml().ToString() != snapshot)
                Dwg.Undo.Push(snapshot);
            // i comandi mandati in esecuzione dai plug-in durante questo (uno stesso una volta sola)
            List<string> sent = Pending.Distinct().ToList();
            Pending.Clear();
            if (sent.Count > 0)
                Out.WriteLine();
            sent.ForEach(Command);
        }

        public static void NetLoad(string path)
        {
            Assembly asm = Assembly.LoadFrom(Path.GetFullPath(path));
            foreach (Type t in asm.GetTypes())
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
                    foreach (CommandMethodAttribute a in m.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                    {
                        commands[a.GlobalName] = m;
                        Out.WriteLine("Comando caricato: " + a.GlobalName);
                    }
        }

        /// <summary>Mostra un prompt e legge la risposta; null se annullato (riga vuota o fine input).</summary>
        public static string Prompt(string message)
        {
            Out.Write(message);
            string line = In.ReadLine();
            Out.WriteLine(line ?? "");
            return string.IsNullOrWhiteSpace(line) ? null : line.Trim();
        }

        public static void Message(string message)
        {
            Out.Write(message);
        }

        // Dialoghi modali: ogni riga di input risponde al dialogo aperto.
        // "nome=valore" imposta un controllo, "nome" preme un pulsante (per nome o testo),
        // una riga vuota lo chiude con Annulla. Nella finestra di salvataggio la riga è il nome del file.
        private static void DialogTick(object sender, EventArgs e)
        {
            Form dlg = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (dlg == null || pending)
                return;
            dialogTimer.Stop();
            Out.WriteLine("[" + dlg.Text + "] " + DialogText(dlg));
            string line = In.ReadLine();
            Out.WriteLine("> " + line);
            dialogTimer.Start();
            if (string.IsNullOrWhiteSpace(line))
                dlg.DialogResult = DialogResult.Cancel;
            else  // fuori dal Tick, perché la risposta può aprire un altro dialogo
            {
                pending = true;
                dlg.BeginInvoke(new Action(() => { pending = false; Answer(dlg, line.Trim()); }));
            }
        }

        private static string DialogText(Form dlg)
        {
            FieldInfo msg = dlg.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            // le griglie mostrano le righe, numerate, con i valori delle celle
            return (msg == null ? "" : msg.GetValue(dlg) + " ") + string.Join(" | ", All(dlg).Where(c => c is Button || c is Label || c is DataGridView)
                .Select(c => c is DataGridView ? string.Join(" | ", ((DataGridView)c).Rows.Cast<DataGridViewRow>().Select(r => r.Index + ": "
                    + string.Join(" = ", r.Cells.Cast<DataGridViewCell>().Where(x => x.Value != null).Select(x => x.Value)))) : c.Text.Replace("&", "")));
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control cc in All(c))
                    yield return cc;
            }
        }

        private static void Answer(Form dlg, string line)
        {
            FieldInfo owner = dlg.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
            FileDialog fd = owner == null ? null : owner.GetValue(dlg) as FileDialog;
            if (fd != null)
            {
                ((ComboBox)Private(fd, "fileNameComboBox")).Text = line;
                ((Button)Private(fd, "openSaveButton")).PerformClick();
                return;
            }
            int eq = line.IndexOf('=');
            string name = eq < 0 ? line : line.Substring(0, eq);
            // "griglia[colonna,riga]": una cella di una griglia
            int[] cell = null;
            if (name.EndsWith("]") && name.IndexOf('[') > 0)
            {
                cell = name.Substring(name.IndexOf('[') + 1).TrimEnd(']').Split(',').Select(int.Parse).ToArray();
                name = name.Substring(0, name.IndexOf('['));
            }
            List<Control> all = All(dlg).ToList();
            Control c = all.FirstOrDefault(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                ?? all.FirstOrDefault(x => x.Text.Replace("&", "").Equals(name, StringComparison.OrdinalIgnoreCase));
            if (c == null)
                Out.WriteLine("Controllo non trovato: " + name);
            else if (c is DataGridView && cell != null)
            {
                // un clic sulla cella, o il valore scritto nella cella
                if (eq < 0)
                    typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(c, new object[] { new DataGridViewCellEventArgs(cell[0], cell[1]) });
                else
                    ((DataGridView)c)[cell[0], cell[1]].Value = line.Substring(eq + 1);
            }
            else if (!Focus(dlg, c))
                Out.WriteLine("Valore non accettato: " + dlg.ActiveControl.Name);
            else if (eq < 0)
            {
                if (c is Button)
                    ((Button)c).PerformClick();
                else if (c is CheckBox)
                    ((CheckBox)c).Checked = !((CheckBox)c).Checked;
            }
            else
            {
                string value = line.Substring(eq + 1);
                if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDownList)
                    ((ComboBox)c).SelectedIndex = ((ComboBox)c).FindStringExact(value);
                else if (c is ListBox)
                    ((ListBox)c).SelectedIndex = ((ListBox)c).FindStringExact(value);
                else if (c is TreeView)
                    ((TreeView)c).SelectedNode = Ui.FindNode((TreeView)c, value);
                else if (c is CheckBox)
                    ((CheckBox)c).Checked = value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
                else
                    c.Text = value;
            }
        }

        // Come un clic dell'utente sul controllo: il fuoco vi passa e quello che lo lascia si convalida;
        // false se la convalida trattiene il fuoco dov'era.
        private static bool Focus(Form dlg, Control c)
        {
            Control before = dlg.ActiveControl;
            if (!c.CanSelect || before == null || before == c)
            {
                dlg.ActiveControl = c.CanSelect ? c : dlg.ActiveControl;
                return true;
            }
            dlg.ActiveControl = c;
            return dlg.ActiveControl != before;
        }

        private static object Private(object o, string field)
        {
            return typeof(FileDialog).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }
    }
}
