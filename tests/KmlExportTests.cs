/*
 * Runs the GE_EXP command end to end through HostSession and checks the KML it writes. Each test
 * writes a small drawing as XML, loads the command's assembly with NETLOAD, and feeds prompt and
 * dialog answers in order. It then reads the KML written to out.kml. Export builds the command
 * list and Ok supplies the usual answers. V writes one vertex, and Folder and Coords query the
 * result by folder name and split its coordinate tuples. Dispose removes the temporary directory
 * from HostSession.Dir together with any Language.set.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Quatania.Tests
{
    /// <summary>Part 003: the KML export run in the host stand-in as a user runs it.</summary>
    public class KmlExportTests : IDisposable
    {
        /// <summary>
        /// KML 2.2 elements live in this namespace, so every query prefixes names with K; a bare
        /// name such as "Folder" would match nothing.
        /// </summary>
        private static readonly XNamespace K = "http://www.opengis.net/kml/2.2";
        private readonly string dir = HostSession.Dir("kmltest");
        /// <summary>
        /// Output path typed into the save dialog by Ok; tests check File.Exists on it to see
        /// whether anything was written.
        /// </summary>
        private string Kml { get { return Path.Combine(dir, "out.kml"); } }

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs after every one of them.
        /// </summary>
        public void Dispose()
        {
            // LanguageSetChoosesEnglish writes Language.set into the working directory, so it is
            // removed here to keep later tests in Italian; File.Delete does not throw when the
            // file is absent.
            File.Delete("Language.set");
            HostSession.End();
            // The recursive delete removes the drawing and the KML together.
            Directory.Delete(dir, true);
        }

        // Esegue GE_EXP sul disegno dato, rispondendo ai prompt e ai dialoghi con le righe date.
        private string Export(string entities, params string[] answers)
        {
            // The drawing file is rewritten on every call, so the two runs in
            // UnknownOrEmptySystemExportsNothing each start from the same entities.
            string dwg = Path.Combine(dir, "dis.xml");
            File.WriteAllText(dwg, "<drawing>" + entities + "</drawing>");
            string main = typeof(Quatania.ge_exp.Main).Assembly.Location;
            // NETLOAD of the assembly holding Quatania.ge_exp.Main comes first so that GE_EXP is
            // defined. The answers follow in the order the command asks, and the host's printed
            // output is returned for message checks.
            return HostSession.Run(dwg, new[] { "NETLOAD " + main, "GE_EXP" }.Concat(answers).ToArray());
        }

        /// <summary>
        /// Answers in prompt order: ALL for the selection, UTM32N as the source system, the height
        /// mode, btnOK, the KML path for the save dialog, then No to the next question.
        /// </summary>
        private string[] Ok(string quota = "Assoluta")
        {
            return new[] { "ALL", "txtSistema=UTM32N", "cmbQuota=" + quota, "btnOK", Kml, "No" };
        }

        /// <summary>
        /// Formats with the invariant culture so decimals always use a point; for example V(514000,
        /// 5035000, 120) gives &lt;v x="514000" y="5035000" z="120"/&gt;.
        /// </summary>
        private static string V(double x, double y, double z = 0)
        {
            return string.Format(CultureInfo.InvariantCulture, "<v x=\"{0}\" y=\"{1}\" z=\"{2}\"/>", x, y, z);
        }

        private XElement Folder(string name)
        {
            // Single throws when the folder is missing or duplicated, so each lookup also asserts
            // exactly one folder of that name.
            return XDocument.Load(Kml).Descendants(K + "Folder").Single(f => (string)f.Element(K + "name") == name);
        }

        private static double[][] Coords(XElement e)
        {
            // Reads only the first coordinates element under e. Tuples are split on spaces, then
            // each on commas into longitude, latitude and altitude as KML orders them, so
            // "9.17,45.46,0 9.18,45.46,0" gives two three-element arrays.
            return e.Descendants(K + "coordinates").First().Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => t.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray()).ToArray();
        }

        [Fact]
        public void ExportsEveryKindInItsFolderWithWgs84Coordinates()
        {
            string ents =
                "<entity type='POINT' layer='RIL' color='1'>" + V(514000, 5035000, 120) + "</entity>" +
                "<entity type='LINE' layer='RIL' color='255,128,0'>" + V(514000, 5035000) + V(514500, 5035000) + "</entity>" +
                "<entity type='POLYLINE2D' layer='P'>" + V(514000, 5035000) + V(514500, 5035000) + "</entity>" +
                "<entity type='LWPOLYLINE' layer='P'>" + V(514000, 5035000) + V(514500, 5035000) + "</entity>" +
                "<entity type='POLYLINE3D' layer='P'>" + V(514000, 5035000) + V(514500, 5035000) + "</entity>" +
                "<entity type='3DFACE' layer='DTM'>" + V(514000, 5035000) + V(514500, 5035000) + V(514500, 5035030) + V(514000, 5035030) + "</entity>" +
                "<entity type='TEXT' layer='T' text='Pozzo'>" + V(514000, 5035000) + "</entity>" +
                "<entity type='MTEXT' layer='T' text='a\\Pb'>" + V(514000, 5035000) + "</entity>" +
                "<entity type='INSERT' layer='B' name='POZZ' text='P1\\PC1'>" + V(514000, 5035000) + "</entity>" +
                "<entity type='HATCH' layer='AREE' color='0,200,0' alpha='128' elevation='115'>" +
                "<loop type='7'>" + V(514500, 5035000) + V(514600, 5035000) + V(514600, 5035100) + V(514500, 5035000) + "</loop>" +
                "<loop type='22'>" + V(514530, 5035030) + V(514570, 5035030) + V(514530, 5035070) + V(514530, 5035030) + "</loop></entity>";
            Export(ents, Ok());

            // Each kind gets its own folder; TEXT and MTEXT both land in Testi, hence the two
            // placemarks checked there.
            foreach (string f in new[] { "Punti", "Linee", "Polilinee 2D", "Polilinee LW", "Polilinee 3D", "DTM", "Blocchi", "Retini" })
                Assert.Single(Folder(f).Elements(K + "Placemark"));
            Assert.Equal(2, Folder("Testi").Elements(K + "Placemark").Count());
            // riferimento indipendente (formule di Snyder): 514000,5035000 -> 9.179095678, 45.468387001; 514500 -> 9.185491919, 45.468376793
            double[][] line = Coords(Folder("Linee"));
            // Precision 6 compares to six decimal places; line[0] is the LINE's first vertex at x
            // 514000, and index 0 is its longitude.
            Assert.Equal(9.179095678, line[0][0], 6);
            Assert.Equal(45.468387001, line[0][1], 6);
            Assert.Equal(9.185491919, line[1][0], 6);
            Assert.Equal(45.468376793, line[1][1], 6);
            // Height mode Assoluta keeps the point's z of 120 as its altitude.
            Assert.Equal(120, Coords(Folder("Punti"))[0][2]);
            XDocument kml = XDocument.Load(Kml);
            // KML colours are aabbggrr: the LINE's 255,128,0 with full alpha becomes ff, then blue
            // 00, green 80, red ff.
            Assert.Equal("ff0080ff", kml.Descendants(K + "Style").Single(s => (string)s.Attribute("id") == "S_Line_1").Descendants(K + "color").Single().Value);
            Assert.Contains("Layer = RIL", Folder("Linee").Descendants(K + "description").Single().Value);
            XElement hatch = Folder("Retini");
            // The hatch's alpha 128 and colour 0,200,0 give 80, then blue 00, green c8, red 00.
            Assert.Equal("8000c800", kml.Descendants(K + "Style").Single(s => (string)s.Attribute("id") == "S_Hatch_1").Descendants(K + "color").Single().Value);
            // Each loop is given four vertices with the last repeating the first, and all four
            // must reach its boundary ring.
            Assert.Equal(4, Coords(hatch.Descendants(K + "outerBoundaryIs").Single()).Length);
            Assert.Equal(4, Coords(hatch.Descendants(K + "innerBoundaryIs").Single()).Length);
            // The elevation attribute, 115, becomes the altitude of every hatch vertex even though
            // the loop vertices have z 0.
            Assert.All(Coords(hatch), c => Assert.Equal(115, c[2]));
            // \P splits the block text: P1\PC1 gives name P1 and code C1, joined by <br/>.
            Assert.Equal("Nome: P1<br/>Codice: C1", new Quatania.ge_exp.Main().formatBlockDesc("P1\\PC1"));
        }

        [Fact]
        public void GroupsPolylinesAndFacesByTheirFirstVertex()
        {
            string ents =
                "<entity type='POLYLINE2D' layer='A'>" + V(514000, 5035000) + V(514100, 5035000) + V(514200, 5035000) + "</entity>" +
                "<entity type='POLYLINE2D' layer='B'>" + V(514000, 5035100) + V(514100, 5035100) + "</entity>" +
                "<entity type='3DFACE' layer='F'>" + V(514000, 5035000) + V(514100, 5035000) + V(514100, 5035100) + V(514000, 5035100) + "</entity>" +
                "<entity type='3DFACE' layer='F'>" + V(514200, 5035000) + V(514300, 5035000) + V(514300, 5035100) + V(514200, 5035100) + "</entity>";
            Export(ents, Ok());

            // Polyline A has three vertices and B two, so the sorted counts 2, 3 show that each
            // polyline kept all its vertices in its own placemark.
            var polys = Folder("Polilinee 2D").Elements(K + "Placemark").ToList();
            Assert.Equal(2, polys.Count);
            Assert.Equal(new[] { 2, 3 }, polys.Select(p => Coords(p).Length).OrderBy(n => n));
            // The description ends with the layer, which ties the three-vertex placemark to layer
            // A.
            Assert.Contains(polys, p => Coords(p).Length == 3 && p.Element(K + "description").Value.EndsWith("Layer = A"));
            var faces = Folder("DTM").Elements(K + "Placemark").ToList();
            Assert.Equal(2, faces.Count);
            // Each face stays one placemark with its four corners.
            Assert.All(faces, f => Assert.Equal(4, Coords(f).Length));
        }

        [Fact]
        public void UnknownOrEmptySystemExportsNothing()
        {
            string ents = "<entity type='POINT'>" + V(514000, 5035000) + "</entity>";
            // UTM99X is not accepted: the message appears, OK dismisses it, and no KML is written.
            string output = Export(ents, "ALL", "txtSistema=UTM99X", "btnOK", "OK");
            Assert.Contains("Scegliere il sistema di coordinate di origine.", output);
            Assert.False(File.Exists(Kml));

            // With no system typed the same message appears and no save dialog is opened, so the
            // output never contains Save.
            output = Export(ents, "ALL", "btnOK", "OK");
            Assert.Contains("Scegliere il sistema di coordinate di origine.", output);
            Assert.DoesNotContain("Save", output);
            Assert.False(File.Exists(Kml));
        }

        [Fact]
        public void LanguageSetChoosesEnglish()
        {
            // Language.set with ENG switches the prompts, the height option and the folder names
            // to English; Dispose deletes the file again.
            File.WriteAllText("Language.set", "ENG");
            string output = Export("<entity type='POINT'>" + V(514000, 5035000) + "</entity>", Ok("Absolute"));
            // The run prints per-kind counts, here one point.
            Assert.Contains("Points: 1", output);
            Assert.Single(Folder("Points").Elements(K + "Placemark"));
        }
    }
}
