/*
 * Tests the palette's adding, editing, quick edit and zoom of junctions and links by running
 * scripted command lines in a host session on a drawing file the constructor writes, then reading
 * the saved entities back. It also checks CdNet, CdLink and the CdNetManager catalogues directly.
 * Entity finds an element by the name in its first xdata string, and Data deserializes its last
 * one. Points renders vertices with at most two decimals so expected strings stay short.
 * PaletteItaliano runs scripts under an Italian culture to show typed and shown numbers keep the
 * dot.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Quatania.GenericDatoMgd;
using Quatania.PaletteNets;
using Xunit;

namespace Quatania.Tests
{
    /// <summary>Part 002: junctions and links added, edited, shown, quick-edited and zoomed from the palette.</summary>
    public class JunctionLinkTests : IDisposable
    {
        private readonly string dir = HostSession.Dir("nodi");
        private readonly string dwg;
        private static readonly string Plugin = "NETLOAD " + typeof(CDPaletteReti).Assembly.Location;

        // Rete Nord (Fognatura): F1 (10,20) Qt 100, F2 (40,60) Qt 99.5, H 1.5, il ramo C1 tra loro con
        // offset 0.5 e 0.2; rete Est (Acquedotto): A1; una polilinea libera 1A da F1 a F2 con due archi.
        public JunctionLinkTests()
        {
            dwg = Path.Combine(dir, "dis.xml");
            CdLink c1 = new CdLink { Nome = "C1", J_in = "F1", J_out = "F2", OffsetIN = 0.5, OffsetOUT = 0.2 };
            // F1 and F2 hold heads 100 and 99.5 with H 1.5, so their bottoms are 98.5 and 98. 1A
            // is a free polyline on layer 0 whose bulges 1 and −1 turn the segments 40,20 to 40,40
            // and 40,40 to 40,60 into half circles.
            new XElement("drawing", new XElement("linetype", new XAttribute("name", "Continuous"), new XAttribute("description", "Solid")),
                HostSession.NetLayer("Nord", "Fognatura"), HostSession.NetLayer("Est", "Acquedotto"),
                HostSession.Entity("INSERT", "100", "RETE_Nord", new CdJunction { Nome = "F1", Qt = 100, H = 1.5, Blocco = "pozzetto 80x80" }, "10,20,100", new XAttribute("name", "pozzetto 80x80")),
                HostSession.Entity("INSERT", "101", "RETE_Nord", new CdJunction { Nome = "F2", Qt = 99.5, H = 1.5, Blocco = "pozzetto 80x80" }, "40,60,99.5", new XAttribute("name", "pozzetto 80x80")),
                HostSession.Entity("POLYLINE2D", "102", "RETE_Nord", c1, "10,20,0 40,60,0"),
                HostSession.Entity("INSERT", "103", "RETE_Est", new CdJunction { Nome = "A1", Blocco = "pozzetto 60x60" }, "5,5,0", new XAttribute("name", "pozzetto 60x60")),
                XElement.Parse("<entity type='POLYLINE2D' handle='1A' layer='0'><v x='10' y='20'/><v x='40' y='20' bulge='1'/>" +
                    "<v x='40' y='40' bulge='-1'/><v x='40' y='60'/></entity>")).Save(dwg);
        }

        public void Dispose()
        {
            HostSession.End();
            Directory.Delete(dir, true);
        }

        private string Palette(params string[] lines)
        {
            return HostSession.Run(dwg, new[] { Plugin, "CDRETI" }.Concat(lines).Concat(new[] { "SHOW" }).ToArray()).Replace("\r", "");
        }

        /// <summary>L'entità dell'elemento di rete di quel nome.</summary>
        private XElement Entity(string name)
        {
            // Single throws unless exactly one entity carries the name, so a missing or duplicated
            // element fails the test here.
            return XElement.Load(dwg).Elements("entity").Single(e => e.Elements("xdata").Elements("s").Select(s => s.Value).FirstOrDefault() == name);
        }

        private static T Data<T>(XElement entity)
        {
            // The last s element in the xdata holds the serialized element.
            return ObjectSerializer.FromXmlString<T>(entity.Element("xdata").Elements("s").Last().Value);
        }

        /// <summary>Le righe date con la cultura italiana (virgola decimale) sul thread del host.</summary>
        private string PaletteItaliano(params string[] lines)
        {
            // The previous culture is put back in finally, so a failing run does not leave it-IT
            // on the thread.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            try { return Palette(lines); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        private static string Points(XElement entity)
        {
            // The format 0.## drops trailing zeros, so 99.5 prints as 99.5 and 100 as 100.
            return string.Join(" ", entity.Elements("v").Select(v => string.Format(CultureInfo.InvariantCulture, "{0:0.##},{1:0.##},{2:0.##}",
                (double)v.Attribute("x"), (double)v.Attribute("y"), (double)v.Attribute("z"))));
        }

        [Fact]
        public void AddsAJunctionAtATypedPointRefusingBadNamesAndHeights()
        {
            // The refusals in order are an empty name, F2 (which exists), and H −1. F3 is then
            // made at 70,20 with H 2, head 101.5 and net Nord's default block.
            string output = Palette("NODE tvNet Nord", "CLICK b_addJunc", "70,20", "tb_nome_IN=", "b_ok", "tb_nome_IN=F2", "b_ok",
                "tb_nome_IN=F3", "tb_H_IN=-1", "b_ok", "tb_H_IN=2", "tb_Q_IN=101.5", "b_ok", "NODE tvJunkLink F3");
            // Substring(22) strips the prefix Valore non accettato: and its space, leaving the
            // name of each refused field.
            Assert.Equal(new[] { "tb_nome_IN", "tb_nome_IN", "tb_H_IN" }, output.Split('\n').Where(l => l.StartsWith("Valore non accettato: ")).Select(l => l.Substring(22)));
            XElement f3 = Entity("F3");
            Assert.Equal(new[] { "INSERT", "RETE_Nord", "pozzetto 80x80" }, new[] { "type", "layer", "name" }.Select(a => (string)f3.Attribute(a)));
            Assert.Equal("70,20,101.5", Points(f3));
            Assert.Contains("tvJunkLink:     F3  <", output);
            // Quota fondo is the head less H: 101.5 − 2 = 99.50.
            foreach (string row in new[] { "Tipo nodo = Pozzetto", "Quota fondo [m] = 99.50", "Altezza [m] = 2.00", "Nome blocco = pozzetto 80x80",
                "Materiale = Calcestruzzo", "Dimensione X [m] = 0.80", "Spessore base [m] = 0.20" })
                Assert.Contains("lv_data: " + row + "\n", output);

            Palette("NODE tvNet Nord", "CLICK b_addJunc", "80,20", "cb_blocco_IN=pozzetto 100x100", "tb_nome_IN=F4", "b_ok",
                "NODE tvNet Est", "CLICK b_addJunc", "90,20", "cb_blocco_IN=raccordo", "tb_nome_IN=A2", "b_ok");
            // Choosing the 100x100 block gives F4 a DimX of 1.0, and choosing raccordo in Est
            // makes A2 a fitting.
            Assert.Equal(new object[] { "pozzetto 100x100", 1.0, CdJunction.JUNCTION_TYPE.FITTING }, new object[] { (string)Entity("F4").Attribute("name"),
                Data<CdJunction>(Entity("F4")).DimX, Data<CdJunction>(Entity("A2")).Tipo });

            // i numeri mostrati in en-US si leggono così anche con la virgola decimale
            PaletteItaliano("NODE tvNet Nord", "CLICK b_addJunc", "100,20", "tb_nome_IN=F5", "tb_Q_IN=100.25", "tb_H_IN=1.75", "b_ok");
            Assert.Equal("100,20,100.25", Points(Entity("F5")));
            Assert.Equal(1.75, Data<CdJunction>(Entity("F5")).H);

            // un catalogo con maiuscole nel nome del blocco, e un tipo senza catalogo dei nodi
            string main = new CdNetManager().GetMainFolder();
            try
            {
                // Prova gets a one-junction catalogue whose block name has capitals, plus settings
                // naming it as default; Vuota gets no files.
                Directory.CreateDirectory(main + "Prova");
                Directory.CreateDirectory(main + "Vuota");
                ObjectSerializer.WriteXML(new System.Collections.Generic.List<CdJunction> { new CdJunction { Blocco = "Blocchi/Pozzetto Grande.dwg", DimX = 1.2 } }, main + "Prova/Nodi.xml");
                ObjectSerializer.WriteXML(new NetSettings { DefaultBlocco = "Pozzetto Grande" }, main + "Prova/Prova.xml");
                // The session is ended before the two new net layers are written into the drawing
                // file that the next run opens.
                HostSession.End();
                XElement d = XElement.Load(dwg);
                d.Add(HostSession.NetLayer("P", "Prova"), HostSession.NetLayer("V", "Vuota"));
                d.Save(dwg);
                // P1 is added without choosing a block, so it takes Prova's default. V has no
                // junction catalogue, so drawing fails with a message dismissed by OK.
                output = Palette("NODE tvNet P", "CLICK b_addJunc", "0,50", "tb_nome_IN=P1", "b_ok", "NODE tvNet V", "CLICK b_addJunc", "0,60", "b_ok", "OK");
                // DimX 1.2 shows that the default Pozzetto Grande was matched to Blocchi/Pozzetto
                // Grande.dwg by its file name.
                Assert.Equal(1.2, Data<CdJunction>(Entity("P1")).DimX);
                Assert.Contains("Problemi durante il disegno degli elementi!", output);
            }
            finally
            {
                // The folders are removed even when an assertion fails, so later runs do not find
                // these net types.
                Directory.Delete(main + "Prova", true);
                Directory.Delete(main + "Vuota", true);
            }
        }

        [Fact]
        public void AddsALinkFromAJunctionPickedByItsBlockToANewPoint()
        {
            // Picking handle 101 starts the link at F2, 70,100 is its end, and the empty line ends
            // the picking. The new F3 has head 98 and H 1.5, so its bottom is 96.5.
            string output = Palette("NODE tvNet Nord", "CLICK b_addLink", "101", "70,100", "", "cb_blocco_OUT=pozzetto 100x100", "tb_Q_OUT=98", "tb_H_OUT=1.5",
                "tb_offset_IN=0.3", "tb_offset_OUT=0.1", "b_ok", "NODE tvJunkLink C2");
            Assert.Equal("40,60,0 70,100,0", Points(Entity("C2")));
            Assert.Equal("70,100,98", Points(Entity("F3")));
            Assert.Equal("pozzetto 100x100", (string)Entity("F3").Attribute("name"));
            Assert.Equal(new[] { "F2", "F3" }, new[] { Data<CdLink>(Entity("C2")).J_in, Data<CdLink>(Entity("C2")).J_out });
            // dislivello (98 + 0.3) - (96.5 + 0.1) = 1.7 su 50 m in pianta
            foreach (string row in new[] { "Lunghezza 2D [m] = 50.00", "Lunghezza 3D [m] = 50.03", "Pendenza [%] = 3.40", "Dislivello [m] = 1.70" })
                Assert.Contains("lv_data: " + row + "\n", output);
        }

        [Fact]
        public void ALinkFromAPolylineFollowsItsVerticesAndArcsBetweenTheJunctionsAtItsEnds()
        {
            // The polyline's ends lie on F1 and F2, so they become J_in and J_out of the new link
            // C2.
            Palette("NODE tvNet Nord", "CLICK tsmi_RamoDaPoly", "1A", "b_ok");
            // archi di mezzo giro divisi in 8 segmenti (GeneralSettings NumDivArchi): il primo antiorario passa per (50,30),
            // il secondo orario per (30,50)
            string[] v = Points(Entity("C2")).Split(' ');
            // Two straight vertices, then eight points for each half circle, each group ending on
            // its arc's end point. Indexes 5 and 13 are four segments into each arc, its middle.
            Assert.Equal(18, v.Length);
            Assert.Equal(new[] { "10,20,0", "40,20,0", "50,30,0", "40,40,0", "30,50,0", "40,60,0" }, new[] { v[0], v[1], v[5], v[9], v[13], v[17] });
            Assert.Equal(new[] { "F1", "F2" }, new[] { Data<CdLink>(Entity("C2")).J_in, Data<CdLink>(Entity("C2")).J_out });
            // No junction is added: F1, F2 and A1 are still the only blocks.
            Assert.Equal(3, XElement.Load(dwg).Elements("entity").Count(e => (string)e.Attribute("type") == "INSERT"));
        }

        [Fact]
        public void EditsAJunctionsNameBlockElevationAndPropertiesAndAFittingsFitting()
        {
            // Picking free polyline 1A is refused. The second edit renames F1 to F9, gives it the
            // 100x100 block and head 101, and sets a circular 1.2 m section in Gres from the
            // property grid.
            string output = Palette("NODE tvNet Nord", "CLICK b_edit", "1A", "CLICK b_edit", "100", "tb_nome_IN=F9", "cb_blocco_IN=pozzetto 100x100", "tb_Q_IN=101",
                "b_prop_IN", "dgv[1,0]=Circolare", "dgv[1,3]=1.2", "dgv[1,1]=Gres", "dgv[0,7]", "b_ok", "NODE tvJunkLink C1", "SHOW",
                "CLICK b_edit", "100", "tb_H_IN=1", "b_ok", "NODE tvJunkLink F9");
            Assert.Contains("L'oggetto selezionato non è un elemento della rete!", output);
            XElement f9 = Entity("F9");
            // The handle stays 100, so the edit rewrites the existing entity instead of making a
            // new one.
            Assert.Equal(new[] { "100", "pozzetto 100x100", "10,20,101" }, new[] { (string)f9.Attribute("handle"), (string)f9.Attribute("name"), Points(f9) });
            // il ramo collegato prende il nuovo nome; dislivello (99.5 + 0.5) - (98 + 0.2)
            Assert.Equal("F9", Data<CdLink>(Entity("C1")).J_in);
            Assert.Contains("lv_data: Dislivello [m] = 1.80\n", output);
            // la seconda modifica (solo l'altezza) lascia le proprietà date nella prima
            foreach (string row in new[] { "Quota fondo [m] = 100.00", "Nome blocco = pozzetto 100x100", "Materiale = Gres", "Diametro [m] = 1.20" })
                Assert.Contains("lv_data: " + row + "\n", output.Substring(output.LastIndexOf("Comando: SHOW")));

            // un altro blocco scelto e poi annullato lascia il nodo com'era
            output = Palette("NODE tvNet Nord", "CLICK b_edit", "101", "cb_blocco_IN=pozzetto 100x100", "", "NODE tvJunkLink F2");
            // F2 was built without DimX, so cancelling the block change leaves it at 0.00.
            Assert.Contains("lv_data: Nome blocco = pozzetto 80x80\n", output);
            Assert.Contains("lv_data: Dimensione X [m] = 0.00\n", output);
            // Under it-IT, 1.25 typed in the grid is read with the dot, and editing properties
            // leaves the head at 99.5.
            PaletteItaliano("NODE tvNet Nord", "CLICK b_edit", "101", "b_prop_IN", "dgv[1,3]=1.25", "dgv[0,7]", "b_ok");
            Assert.Equal(new[] { 1.25, 99.5 }, new[] { Data<CdJunction>(Entity("F2")).DimX, Data<CdJunction>(Entity("F2")).Qt });

            // A1 in Est becomes a raccordo; the grid opens a picker where the Curve category and
            // Curva 90 are chosen.
            output = Palette("NODE tvNet Est", "CLICK b_edit", "103", "cb_blocco_IN=raccordo", "b_prop_IN", "dgv[1,0]", "tv=Curve", "lbox=Curva 90", "b_ok",
                "dgv[0,3]", "b_ok", "NODE tvJunkLink A1");
            Assert.Equal("raccordo", (string)Entity("A1").Attribute("name"));
            Assert.Contains("lv_data: Tipo nodo = Raccordo\n", output);
            Assert.Contains("lv_data: Tipo raccordo = Curva 90\n", output);
        }

        [Fact]
        public void EditsALinksUserSectionAndMaterialShowingSizesInTheSectionsUnit()
        {
            // uno spessore non valido torna a quello del ramo, 0
            string output = Palette("NODE tvNet Nord", "CLICK b_edit", "102", "b_prop_LINK", "dgv[1,5]=x", "dgv[1,2]", "tv_sec=Scatolari in calcestruzzo/150x100", "b_ok",
                "dgv[0,8]", "b_ok", "NODE tvJunkLink C1");
            CdLink c1 = Data<CdLink>(Entity("C1"));
            Assert.Equal(new[] { 1.5, 1.0, 0.18 }, new[] { c1.Diameter, c1.Altezza, c1.Thickness });
            foreach (string row in new[] { "Materiale = Calcestruzzo", "Sezione utente = Scatolari in calcestruzzo - 150x100", "Base [cm] = 150.0", "Altezza [cm] = 100.0" })
                Assert.Contains("lv_data: " + row + "\n", output);
            Assert.Contains("5: Spessore [mm] = 0.0 |", output);
            Assert.Contains("3: Diametro/Base [cm] = 150.0 | 4: Altezza [cm] = 100.0", output);

            // la griglia si apre in mm (1,500.0): passando al calcestruzzo le misure si leggono in cm
            output = PaletteItaliano("NODE tvNet Nord", "CLICK b_edit", "102", "b_prop_LINK", "dgv[1,1]=PVC", "dgv[1,3]=250", "dgv[1,1]=Calcestruzzo", "dgv[0,8]", "b_ok");
            // The 250 typed under PVC is read in mm, 0.25 m, and shown as 25.0 cm once the
            // material is Calcestruzzo. Height and thickness keep 1.0 and 0.18 m.
            Assert.Contains("3: Diametro/Base [cm] = 25.0 | 4: Altezza [cm] = 100.0 | 5: Spessore [cm] = 18.0", output);
            c1 = Data<CdLink>(Entity("C1"));
            Assert.Equal(new[] { 0.25, 1.0, 0.18 }, new[] { c1.Diameter, c1.Altezza, c1.Thickness });
        }

        [Fact]
        public void APickInTheDrawingSelectsTheJunctionAndQuickEditOpensTheEditForm()
        {
            // GeneralSettings.set is read as text and written back in finally, because the test
            // turns quick edit on in the shared main folder.
            string settings = new CdNetManager().GetMainFolder() + "GeneralSettings.set";
            string saved = File.ReadAllText(settings);
            try
            {
                string output = Palette("NODE tvNet Nord", "CLICK tsb_generalSettings", "ck_quickEdit=1", "b_ok", "SELECT 100", "SHOW", "CLICK b_modifica", "tb_Q_IN=105", "b_ok");
                Assert.Contains("tvJunkLink:     F1  <", output);
                // Picking F1's block selects it in the tree and fills the context list, where the
                // bottom is 100 − 1.5 = 98.50.
                Assert.Contains("lv_context: Quota fondo [m] = 98.50\n", output);
                Assert.Equal("10,20,105", Points(Entity("F1")));
                // Once the quick edit is done, the context list is no longer in the last SHOW.
                Assert.DoesNotContain("lv_context", output.Substring(output.LastIndexOf("Comando: SHOW")));
            }
            finally
            {
                File.WriteAllText(settings, saved);
            }
        }

        [Fact]
        public void ZoomsTheDrawingsViewOntoAJunctionAndOntoALink()
        {
            // Reads the x, y and size attributes of the drawing's view element as the last run
            // saved them.
            Func<string> view = () => string.Join(" ", new[] { "x", "y", "size" }.Select(a => (string)XElement.Load(dwg).Element("view").Attribute(a)));
            Palette("NODE tvNet Nord", "NODE tvJunkLink F1", "CLICK tsmi_zoom_nodo");
            // F1 has no size in its data, and the view centres on its point with size 10.
            Assert.Equal("10 20 10", view());
            Palette("NODE tvNet Nord", "NODE tvJunkLink C1", "CLICK tsmi_zoom_ramo");
            // C1 from 10,20 to 40,60 gives its midpoint and size 40, the larger of its 30 and 40 m
            // spans.
            Assert.Equal("25 40 40", view());
            // circolare dalla griglia (DimY NaN): l'ingombro è il diametro, 3 m
            Palette("NODE tvNet Nord", "CLICK b_edit", "100", "b_prop_IN", "dgv[1,0]=Circolare", "dgv[1,3]=3", "dgv[0,7]", "b_ok", "NODE tvJunkLink F1", "CLICK tsmi_zoom_nodo");
            Assert.Equal("10 20 30", view());
        }

        [Fact]
        public void NameChecksBottomElevationsAndLinkLengths()
        {
            CdNet net = new CdNet("Nord", "Fognatura");
            CdJunction jIn = new CdJunction { Nome = "F1", Qt = 100, H = 1.5 }, jOut = new CdJunction { Nome = "F2", Qt = 99, H = 1.8 };
            net.Nodi.Add(jIn);
            // Empty and blank names give 0, a name already in Nodi gives −1, and a new one gives
            // 1.
            Assert.Equal(new[] { 0, 0, -1, 1 }, new[] { "", " ", "F1", "F2" }.Select(net.ControllaNomeNodo));
            // Qf is the head less the height: 99 − 1.8 = 97.2.
            Assert.Equal(97.2, jOut.Qf, 9);

            CdLink link = new CdLink { OffsetIN = 0.4, OffsetOUT = 0.1 };
            // The plan segments are 50 and 30 m; the first vertex's z of 5 does not enter the plan
            // length.
            link.Vertici.AddRange(new[] { new Point3DMgd(0, 0, 5), new Point3DMgd(30, 40, 0), new Point3DMgd(30, 70, 0) });
            double dislivello, pendenza;
            Assert.Equal(80, link.Lung2D(), 9);
            // The drop uses junction bottoms plus offsets, not vertex z: (98.5 + 0.4) − (97.2 +
            // 0.1) = 1.6, so the slope is 1.6 / 80 = 0.02.
            Assert.Equal(Math.Sqrt(80 * 80 + 1.6 * 1.6), link.Lung3D(jIn, jOut, out dislivello, out pendenza), 9);
            Assert.Equal(new[] { 1.6, 0.02 }, new[] { Math.Round(dislivello, 9), Math.Round(pendenza, 9) });
            // senza uno dei nodi resta la lunghezza in pianta, piana
            Assert.Equal(80, link.Lung3D(jIn, null, out dislivello, out pendenza), 9);
            Assert.Equal(new[] { 0.0, 0.0 }, new[] { dislivello, pendenza });
        }

        [Fact]
        public void CatalogueDefaultsGiveEachTypeItsDefaultBlockAndFittingsTheirFiles()
        {
            CdNetManager man = new CdNetManager();
            // For every net type, the catalogue entry whose block file name equals DefaultBlocco
            // must be unique, or Single throws.
            foreach (string type in man.NetTypes.Keys)
            {
                CdJunction def = man.NetJunctions[type].Single(j => Path.GetFileNameWithoutExtension(j.Blocco) == man.NetworksSettings[type].DefaultBlocco);
                CdJunction junc = new CdJunction { H = 3 };
                // CopyProperties takes block, type, material and size from the catalogue entry but
                // leaves H at 3.
                junc.CopyProperties(def);
                Assert.Equal(new object[] { man.NetworksSettings[type].DefaultBlocco, def.Tipo, def.Material, def.DimX, 3.0 },
                    new object[] { junc.Blocco, junc.Tipo, junc.Material, junc.DimX, junc.H });
            }
            // Acquedotto has one Curve category, whose element names match its element files and
            // whose image file exists.
            Fitting curve = man.NetFittings["Acquedotto"].Single(f => f.GetCategory() == "Curve");
            Assert.Equal(new[] { "Curva 45", "Curva 90" }, curve.GetElementsNames());
            Assert.Equal(curve.GetElementsNames(), curve.PathElements.Select(Path.GetFileNameWithoutExtension));
            Assert.True(File.Exists(curve.PathImage));
        }
    }
}
