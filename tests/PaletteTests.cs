/*
 * Drives the networks palette through the CDRETI command. Each test writes a drawing with two net
 * layers, whose xdata hold the net name and then its type. It then sends node selections, menu
 * clicks and dialog fields, and checks the printed tree or the saved drawing. Palette always
 * appends SHOW so the output ends with a dump of the palette controls, and Layer rereads the
 * drawing file to see what a run saved. Settings tests edit files in the shared data folder and
 * write their text back afterwards, and Dispose resets the static language state.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quatania.PaletteNets;
using Xunit;

namespace Quatania.Tests
{
    /// <summary>Part 002: the palette of networks, opened by its command in the host stand-in.</summary>
    public class PaletteTests : IDisposable
    {
        private readonly string dir = HostSession.Dir("palette");
        private readonly string dwg;
        /// <summary>
        /// Static, so it is computed once for the class; the same NETLOAD line opens every run.
        /// </summary>
        private static readonly string Plugin = "NETLOAD " + typeof(CDPaletteReti).Assembly.Location;
        /// <summary>
        /// Files are joined to this path by plain concatenation, so it must end with a directory
        /// separator.
        /// </summary>
        private static readonly string DataFolder = new CdNetManager().GetMainFolder();

        public PaletteTests()
        {
            // xUnit calls the constructor before each test, so every test starts from this
            // drawing: Esistente of type Acquedotto and Sconosciuta of type Gasdotto, both
            // switched on.
            dwg = Path.Combine(dir, "dis.xml");
            File.WriteAllText(dwg, "<drawing><linetype name='Continuous' description='Solid' /><linetype name='DASHED' description='Dashed' />" +
                "<layer name='RETE_Esistente' on='1'><xdata app='CD_RETI_TECNOLOGICHE'><s>Esistente</s><s>Acquedotto</s></xdata></layer>" +
                "<layer name='RETE_Sconosciuta' on='1'><xdata app='CD_RETI_TECNOLOGICHE'><s>Sconosciuta</s><s>Gasdotto</s></xdata></layer></drawing>");
        }

        public void Dispose()
        {
            HostSession.End();
            if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.set")))
            {
                // la lingua e il dizionario sono statici: si torna all'italiano per i test che seguono
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.set"));
                // dizionario is private and static, so reflection fetches it and calls Clear on
                // it. Without this, later tests would keep the English entries loaded here; the
                // dictionary rebuilt without Language.set is Italian.
                typeof(TranslationManager).GetField("dizionario", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                    .FieldType.GetMethod("Clear").Invoke(typeof(TranslationManager).GetField("dizionario", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null), null);
                new TranslationManager().CreateDictionary();
            }
            Directory.Delete(dir, true);
        }

        private string Palette(params string[] lines)
        {
            // The trailing SHOW prints the palette after the given lines, so assertions can read
            // its final state.
            return HostSession.Run(dwg, new[] { Plugin, "CDRETI" }.Concat(lines).Concat(new[] { "SHOW" }).ToArray());
        }

        private XElement Layer(string name)
        {
            // Returns null when the layer is absent, which the delete test relies on; a duplicated
            // layer name would throw.
            return XElement.Load(dwg).Elements("layer").SingleOrDefault(l => (string)l.Attribute("name") == name);
        }

        [Fact]
        public void OpensWithNetTypesAndTheDrawingsNets()
        {
            string output = Palette();
            foreach (string type in new[] { "Acquedotto", "Cavidotti", "Fognatura" })
                Assert.Contains("tvNet:   " + type, output);
            Assert.Contains("tvNet:     Esistente", output);
        }

        [Fact]
        public void AddsANetUnderItsTypeAndRefusesEmptyOrExistingNames()
        {
            // Answers in order: b_ok with an empty name, OK on the message, lower-case esistente
            // against the existing Esistente, OK again, then Nord, which is accepted.
            string output = Palette("NODE tvNet Fognatura", "CLICK cms_addRete", "b_ok", "OK", "tb_nome=esistente", "b_ok", "OK", "tb_nome=Nord", "b_ok");
            // Splitting on a message and subtracting one counts its occurrences; the two refusals
            // together must produce exactly two messages.
            Assert.Equal(2, output.Split(new[] { "Nome già esistente!" }, StringSplitOptions.None).Length - 1 + output.Split(new[] { "Inserire un nome!" }, StringSplitOptions.None).Length - 1);
            // Carriage returns are stripped so the \n in the expected text matches on every
            // platform; Nord must be listed directly under Fognatura.
            Assert.Contains("tvNet:   Fognatura\ntvNet:     Nord", output.Replace("\r", ""));
            // The new layer is RETE_ plus the name, and its xdata hold the name and then the type;
            // the other net's xdata must stay as written.
            Assert.Equal(new[] { "Nord", "Fognatura" }, Layer("RETE_Nord").Element("xdata").Elements().Select(e => e.Value));
            Assert.Equal(new[] { "Sconosciuta", "Gasdotto" }, Layer("RETE_Sconosciuta").Element("xdata").Elements().Select(e => e.Value));
        }

        [Fact]
        public void SwitchesANetOffAndOn()
        {
            Palette("NODE tvNet Esistente", "CLICK cms_Off");
            // Layer reads the file back, so the on flag seen here is the one the run saved.
            Assert.Equal("0", (string)Layer("RETE_Esistente").Attribute("on"));
            Palette("NODE tvNet Esistente", "CLICK cms_On");
            Assert.Equal("1", (string)Layer("RETE_Esistente").Attribute("on"));
        }

        [Fact]
        public void DeletesANetAfterConfirmation()
        {
            // No keeps the layer; only Yes removes it.
            Palette("NODE tvNet Esistente", "CLICK cms_deleteRete", "No");
            Assert.NotNull(Layer("RETE_Esistente"));
            Palette("NODE tvNet Esistente", "CLICK cms_deleteRete", "Yes");
            Assert.Null(Layer("RETE_Esistente"));
            // Ending the session before the last run checks that the deletion also holds for a
            // palette opened afresh.
            HostSession.End();
            Assert.DoesNotContain("Esistente", Palette());
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            string[] files = { "GeneralSettings.set", "Fognatura/Fognatura.xml", "Acquedotto/Acquedotto.xml" };
            // The texts are kept so that finally can write them back even when an assertion fails,
            // leaving the shared data folder as it was found.
            string[] saved = files.Select(f => File.ReadAllText(DataFolder + f)).ToArray();
            try
            {
                // Sets Fognatura's own settings, then the general settings, then the 3D settings
                // for Esistente. Esistente is an Acquedotto net, so its 3D values land in
                // Acquedotto's settings.
                Palette("NODE tvNet Fognatura", "CLICK cms_impostazioni_rete", "tb_prefissoNodi=PZ", "cb_tipoLinea=DASHED", "b_ok",
                    "CLICK tsb_generalSettings", "nud_decimali=3", "ck_quickEdit=1", "b_ok",
                    "NODE tvNet Esistente", "CLICK tsmi_imposta3D", "ck_RamiAsse=1", "tb_CutOnFitting=0.25", "b_ok");
                // A new manager reads the files again, so these checks show that the values were
                // saved and not just kept in memory.
                CdNetManager restarted = new CdNetManager();
                Assert.Equal("PZ", restarted.NetworksSettings["Fognatura"].NodePrefix);
                Assert.Equal("DASHED", restarted.NetworksSettings["Fognatura"].DefaultTipoLinea);
                Assert.Equal(3, restarted.Settings.NumDec);
                Assert.Equal(1, restarted.Settings.QuickEdit);
                // Turning quick edit on also sets the host's QPMODE variable to 1.
                Assert.Equal(1, CadHost.Host.SysVars["QPMODE"]);
                Assert.True(restarted.NetworksSettings["Acquedotto"].NET3D_ExtendLink);
                Assert.Equal(0.25, restarted.NetworksSettings["Acquedotto"].NET3D_CutDistOnFitting);
            }
            finally
            {
                for (int i = 0; i < files.Length; i++)
                    File.WriteAllText(DataFolder + files[i], saved[i]);
            }
        }

        [Fact]
        public void LanguageSetSwitchesToEnglish()
        {
            // Written next to the test assembly, with a trailing newline that must still be read
            // as ENG; Dispose deletes the file and rebuilds the dictionary.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.set"), "ENG\n");
            string output = Palette("NODE tvNet Fognatura", "CLICK cms_addRete", "b_ok", "OK", "");
            Assert.Contains("tvNet: NET LIST", output);
            Assert.Contains("Enter a name!", output);
            // TrMsg maps an Italian text to the current language.
            Assert.Equal("Cancel", new TranslationManager().TrMsg("Annulla"));
        }

        [Fact]
        public void FollowsTheHostsDrawingsAndItsExitButton()
        {
            string other = Path.Combine(dir, "altro.xml");
            // Builds a second drawing holding net Sud with one junction S1, whose entity id 50 is
            // the one SELECT picks.
            new XElement("drawing", HostSession.NetLayer("Sud", "Cavidotti"), HostSession.Entity("INSERT", "50", "RETE_Sud", new CdJunction { Nome = "S1" }, "1,1,0")).Save(other);
            string output = Palette("OPEN " + other, "NODE tvNet Sud", "SELECT 50", "SHOW", "CLOSE", "SHOW", "CLOSE", "SHOW");
            // Splitting on the echoed SHOW command gives one piece per SHOW. Piece [1] is taken
            // while altro.xml is open with S1 selected and [2] after closing it, back on dis.xml.
            // Piece [3] is taken after closing that drawing too, with no tree left, and the SHOW
            // added by Palette follows.
            string[] shows = output.Split(new[] { "Comando: SHOW" }, StringSplitOptions.None);
            Assert.Contains("Sud", shows[1]);
            Assert.Contains("tvJunkLink:     S1  <", shows[1]);
            Assert.DoesNotContain("Esistente", shows[1]);
            Assert.Contains("Esistente", shows[2]);
            Assert.DoesNotContain("tvNet", shows[3]);

            // In a new run the exit button closes the palette, so the final SHOW prints no tree.
            output = Palette("CLICK tsb_exit");
            Assert.DoesNotContain("tvNet", output.Split(new[] { "Comando: SHOW" }, StringSplitOptions.None).Last());
        }
    }
}
