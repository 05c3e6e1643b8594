/*
 * Drives the net palette through scripted host sessions on a small drawing file and checks the
 * saved file afterwards. It covers splitting links, recalculating head elevations from a 3D
 * polyline, group edits, junction rotation, and how the net follows the host's own erase, undo,
 * move, copy and grip stretch. The constructor writes the drawing, and each test passes its
 * command lines through Palette. Results are then read back through Elements, Element and
 * Vertices. Dispose ends the host session and deletes the folder, so every test starts from the
 * same drawing.
 */
using System.Globalization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quatania.PaletteNets;
using Xunit;

namespace Quatania.Tests
{
    /// <summary>Part 002: the net's editing tools and the palette following the host's own editing.</summary>
    public class EditingToolsTests : IDisposable
    {
        private readonly string dir = HostSession.Dir("editing");
        private readonly string dwg;
        /// <summary>
        /// The NETLOAD line takes the path of the assembly holding CDPaletteReti, so each session
        /// loads the build being tested.
        /// </summary>
        private static readonly string Plugin = "NETLOAD " + typeof(CDPaletteReti).Assembly.Location;

        // The net Nord (Fognatura): F1 (0,0) -C1, three vertices- F2 (20,0) -C2- F3 (20,10);
        // 3D polylines: 30 through F1 and F2, 31 far from every junction.
        public EditingToolsTests()
        {
            // Junction heads are the z of their points (F1 100, F2 98, F3 97) with H 2, 3 and 2.
            // Links carry offsets 0.5 at the start and 0.3 at the end, which the split test
            // interpolates.
            dwg = Path.Combine(dir, "rete.xml");
            new XElement("drawing", new XElement("linetype", new XAttribute("name", "Continuous"), new XAttribute("description", "Solid")),
                HostSession.NetLayer("Nord", "Fognatura"),
                Junc("10", "F1", 0, 0, 100, 2), Junc("11", "F2", 20, 0, 98, 3), Junc("12", "F3", 20, 10, 97, 2),
                HostSession.Entity("POLYLINE2D", "20", "RETE_Nord", Link("C1", "F1", "F2"), "0,0,0 10,0,0 20,0,0"),
                HostSession.Entity("POLYLINE2D", "21", "RETE_Nord", Link("C2", "F2", "F3"), "20,0,0 20,10,0"),
                HostSession.Entity("POLYLINE3D", "30", "0", null, "-5,0,101 35,0,99"), HostSession.Entity("POLYLINE3D", "31", "0", null, "-5,50,101 35,50,99")).Save(dwg);
        }

        public void Dispose()
        {
            HostSession.End();
            Directory.Delete(dir, true);
        }

        private static XElement Junc(string handle, string nome, double x, double y, double qt, double h)
        {
            // Every junction shares the 0.8 by 0.8 block and zero rotation; only the handle, name,
            // position, head elevation and H vary.
            return HostSession.Entity("INSERT", handle, "RETE_Nord", new CdJunction { Nome = nome, H = h, Blocco = "Blocchi/pozzetto 80x80.dwg", DimX = 0.8, DimY = 0.8 },
                string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", x, y, qt), new XAttribute("name", "pozzetto 80x80"), new XAttribute("rotation", 0));
        }

        private static CdLink Link(string nome, string jIn, string jOut)
        {
            // All links get the same diameter, thickness and offsets, so values on links made by a
            // split can be traced back to these.
            return new CdLink { Nome = nome, J_in = jIn, J_out = jOut, Diameter = 0.4, Thickness = 0.02, OffsetIN = 0.5, OffsetOUT = 0.3, TipoLinea = "Continuous" };
        }

        private string Palette(params string[] lines)
        {
            // Every call runs on the same drawing file, so what one call saves is what the next
            // one reads. Carriage returns are stripped so assertions can match on \n alone.
            return HostSession.Run(dwg, new[] { Plugin, "CDRETI", "NODE tvNet Nord" }.Concat(lines).Concat(new[] { "SHOW" }).ToArray()).Replace("\r", "");
        }

        // The net's elements in the drawing file by name: the entity and the element read from its data.
        private Dictionary<string, XElement> Elements()
        {
            // Keys on the first xdata child, the element's name; ToDictionary throws on two
            // entities with one name, so a duplicated name also fails the test.
            return XElement.Load(dwg).Elements("entity").Where(e => e.Element("xdata") != null).ToDictionary(e => e.Element("xdata").Elements().First().Value);
        }

        private T Element<T>(string nome)
        {
            // Deserializes the second xdata child, which holds the element's serialized data, into
            // T.
            return ObjectSerializer.FromXmlString<T>(Elements()[nome].Element("xdata").Elements().ElementAt(1).Value);
        }

        private double[][] Vertices(string nome)
        {
            // Reads each v child as x, y, z; for a junction the single vertex is its insertion
            // point, with the head elevation as z.
            return Elements()[nome].Elements("v").Select(v => new[] { (double)v.Attribute("x"), (double)v.Attribute("y"), (double)v.Attribute("z") }).ToArray();
        }

        [Fact]
        public void SplitsALinkOnAPointOnItsVerticesAndByAStep()
        {
            // 5,0 lies a quarter along C1 from F1 (0,0) to F2 (20,0). So F4 gets head 100 + 0.25 ×
            // (98 − 100) = 99.5 and H 2 + 0.25 × (3 − 2) = 2.25. C3 gets start offset 0.5 + 0.25 ×
            // (0.3 − 0.5) = 0.45, and C1 keeps only 0,0 and 5,0.
            Palette("CLICK tsmi_DividiRamoPunto", "20", "5,0");
            // C3's handle is read from the file between the two runs because the first run creates
            // it. Splitting C3 at its inner vertex (10,0) gives F5 at 99. A 4 m step along the 10
            // m C2 puts F6 at y 4 and F7 at y 8, whose head is 98 − 0.8 = 97.2.
            string output = Palette("CLICK tsmi_DividiRamoVertici", (string)Elements()["C3"].Attribute("handle"),
                "CLICK tsmi_DividiRamoPasso", "21", "4", "NODE tvJunkLink C3");
            // The three splits add four junctions and four links in all.
            Assert.Equal(new[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7", "C1", "C2", "C3", "C4", "C5", "C6" }.OrderBy(n => n), Elements().Keys.OrderBy(n => n));
            // F4 a un quarto di C1, F5 al vertice (10,0), F6 e F7 ogni 4 m su C2
            Assert.Equal(new[] { 5.0, 0, 99.5 }, Vertices("F4")[0]);
            Assert.Equal(new[] { 10.0, 0, 99 }, Vertices("F5")[0]);
            Assert.Equal(new[] { 20.0, 8, 97.2 }, Vertices("F7")[0].Select(c => Math.Round(c, 6)));
            Assert.Equal(2.25, Element<CdJunction>("F4").H, 6);
            Assert.Equal(new[] { 0.0, 5 }, Vertices("C1").Select(v => v[0]));
            CdLink c3 = Element<CdLink>("C3");
            Assert.Equal(new[] { "F4", "F5" }, new[] { c3.J_in, c3.J_out });
            Assert.Equal(0.45, c3.OffsetIN, 6);
            Assert.Equal(0.4, c3.Diameter);
            // C3 now runs from 5,0 to 10,0, so its plan length shows as 5.00 m.
            Assert.Contains("lv_data: Lunghezza 2D [m] = 5.00", output);
            foreach (string n in new[] { "F4", "F7", "C6" })
                Assert.Contains("tvJunkLink:     " + n + "\n", output);
        }

        [Fact]
        public void RefusesSplitsOffTheLinkOrLongerThanItOrWithoutVertices()
        {
            // The refused splits in order: a point 1 m off C1, a point on F1 (C1's end), a 10 m
            // step on the 10 m C2, C2 by vertices though it has only two, and handle 10, a
            // junction. Each refusal is dismissed with OK.
            string output = Palette("CLICK tsmi_DividiRamoPunto", "20", "5,1", "OK", "CLICK tsmi_DividiRamoPunto", "20", "0,0", "OK",
                "CLICK tsmi_DividiRamoPasso", "21", "10", "OK", "CLICK tsmi_DividiRamoVertici", "21", "OK", "CLICK tsmi_DividiRamoPunto", "10", "OK");
            // Splitting on the message and counting pieces less one gives how often it appeared:
            // once for the point off C1, once for the end point.
            Assert.Equal(2, output.Split(new[] { "Il punto non è sul ramo o coincide con un suo estremo!" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("Il passo deve essere positivo e minore della lunghezza del ramo!", output);
            Assert.Contains("Il ramo non ha vertici interni!", output);
            Assert.Contains("L'entità selezionata non è un ramo della rete!", output);
            // Nothing was created: still three junctions and two links.
            Assert.Equal(5, Elements().Count);
        }

        [Fact]
        public void RecalculatesHeadElevationsFromA3DPolyline()
        {
            // Polyline 30 drops from z 101 at x −5 to 99 at x 35, so at F1 and F2 it gives 101 −
            // (x + 5) / 20, that is 100.75 and 99.75. F3 is off it and keeps 97, 31 lies at y 50
            // away from every junction, and the last pick is empty.
            string output = Palette("CLICK tsmi_RicalcolaQt", "30", "OK", "CLICK tsmi_RicalcolaQt", "31", "OK", "CLICK tsmi_RicalcolaQt", "");
            Assert.Contains("Quote aggiornate!", output);
            Assert.Contains("Nessun nodo della rete giace sulla polilinea 3D!", output);
            Assert.Equal(new[] { 100.75, 99.75, 97 }, new[] { "F1", "F2", "F3" }.Select(n => Vertices(n)[0][2]));
        }

        [Fact]
        public void EditsAGroupOfJunctionsAndRefusesAStretchToNoHeight()
        {
            // Handle 20, a link, is among the picks. The stretch −2 is refused and cleared, then
            // raising by 0.5 lifts every head (100.5, 98.5, 97.5) while H stays and all three get
            // the 100x100 block.
            string output = Palette("CLICK tsmi_multieditJunc", "10 11 12 20", "tb_stretch=-2", "b_ok", "tb_stretch=",
                "tb_updown=0.5", "cb_blocco=pozzetto 100x100", "b_ok", "NODE tvJunkLink F1");
            Assert.Contains("Valore non accettato: tb_stretch", output);
            Assert.Equal(new[] { 100.5, 98.5, 97.5 }, new[] { "F1", "F2", "F3" }.Select(n => Vertices(n)[0][2]));
            Assert.Equal(new[] { 2.0, 3, 2 }, new[] { "F1", "F2", "F3" }.Select(n => Element<CdJunction>(n).H));
            Assert.All(new[] { "F1", "F2", "F3" }, n => Assert.Equal("pozzetto 100x100", (string)Elements()[n].Attribute("name")));
            Assert.Contains("lv_data: Quota testa [m] = 100.50", output);
        }

        [Fact]
        public void EditsAGroupOfLinks()
        {
            // C2 scende di 1 m in F3 (H 2): con il diametro 1 non ci sta più, anche se C1, il primo, sì
            string output = Palette("CLICK tsmi_multieditLink", "21", "tb_offsetOUT=1", "b_ok", "CLICK tsmi_multieditLink", "20 21", "tb_diametro=1", "b_ok", "",
                "CLICK tsmi_multieditLink", "20 21 10", "tb_diametro=0.5", "b_ok", "NODE tvJunkLink C2");
            Assert.Contains("Valore non accettato: tb_diametro", output);
            Assert.Equal(new[] { 0.5, 0.5 }, new[] { "C1", "C2" }.Select(n => Element<CdLink>(n).Diameter));
            // The diameter is shown in millimetres: 0.5 m is 500.0.
            Assert.Contains("lv_data: Diametro [mm] = 500.0", output);
        }

        [Fact]
        public void AlignsJunctionsToTheirLinksThenResets()
        {
            Palette("CLICK tsmi_ruotaNodi");
            // C1 runs along x and C2 along y. F1, start of C1, gets 0; F3, end of C2, gets π/2;
            // F2, end of C1 and start of C2, takes C2's π/2. The angle is kept on the block and in
            // the junction data.
            Assert.Equal(new[] { 0, Math.PI / 2, Math.PI / 2 }, new[] { "F1", "F2", "F3" }.Select(n => (double)Elements()[n].Attribute("rotation")));
            Assert.Equal(Math.PI / 2, Element<CdJunction>("F3").Rotazione);
            Palette("CLICK tsmi_resetRuotaNodi");
            // The reset puts every block back to rotation 0.
            Assert.All(new[] { "F1", "F2", "F3" }, n => Assert.Equal(0, (double)Elements()[n].Attribute("rotation")));
        }

        [Fact]
        public void ErasedLinksAndJunctionsLeaveTheNetAndUndoBringsThemBack()
        {
            // Splitting on the SHOW echo gives, after piece 0, the palette after erasing C1, after
            // the undo, and at the end after erasing F3.
            string[] shows = Palette("ERASE 20", "SHOW", "U", "NODE tvNet Nord", "SHOW", "ERASE 12").Split(new[] { "Comando: SHOW" }, StringSplitOptions.None);
            Assert.DoesNotContain("C1", shows[1]);
            Assert.Contains("tvJunkLink:     F1", shows[1]);
            Assert.Contains("tvJunkLink:     C1", shows[2]);
            // Erasing F3 also removes C2, its link, from the tree and from the file.
            Assert.DoesNotContain("F3", shows[3]);
            Assert.DoesNotContain("C2", shows[3]);
            Assert.Equal(new[] { "C1", "F1", "F2" }, Elements().Keys.OrderBy(n => n));
        }

        [Fact]
        public void LinksFollowAMovedJunctionAndKeepAStretchedInnerVertex()
        {
            // Moving F2 by (1,2) drags the ends of C1 and C2 with it. Stretching C1's inner grip 1
            // to (10,3) keeps that vertex where it was put.
            Palette("MOVE 11 1,2", "GRIP_STRETCH 20 1 10,3");
            Assert.Equal(new[] { 21.0, 2, 98 }, Vertices("F2")[0]);
            Assert.Equal(new[] { 0.0, 0, 10, 3, 21, 2 }, Vertices("C1").SelectMany(v => v.Take(2)));
            Assert.Equal(new[] { 21.0, 2 }, Vertices("C2")[0].Take(2));
        }

        [Fact]
        public void UndoesACopyAndAStretchedLinkEndWithAMessage()
        {
            // Copying junction F1 is refused, and stretching grip 0 or 2 of C1, its two ends, is
            // refused twice with the same message. All is undone: still seven entities, and C1
            // keeps its first vertices.
            string output = Palette("COPY 10 5,5", "GRIP_STRETCH 20 0 1,1", "GRIP_STRETCH 20 2 20,1");
            Assert.Contains("Operazione non consentita!", output);
            Assert.Equal(2, output.Split(new[] { "Per spostare un ramo, agire sul nodo relativo." }, StringSplitOptions.None).Length - 1);
            Assert.Equal(7, XElement.Load(dwg).Elements("entity").Count());
            Assert.Equal(new[] { 0.0, 0, 0, 10, 0, 0, 20, 0, 0 }, Vertices("C1").SelectMany(v => v));
        }
    }
}
