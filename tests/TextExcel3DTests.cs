/*
 * Checks the labels, the Excel schedule and the 3D solids of net Nord, of type Acquedotto, built
 * from CdJunction and CdLink objects written into the drawing as XML. Tests either drive the
 * palette through CDRETI with Nord already selected, or open the drawing with Net and call CdNet,
 * Net3DManager and the geometric check directly, saving through CadHost.Host.Dwg. Results are read
 * back from the saved file: Labels groups TEXT entities and Solids keys 3DSOLID entities by their
 * first xdata value, the element's name. Settings files changed by a test are restored in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Quatania.PaletteNets;
using Xunit;

namespace Quatania.Tests
{
    /// <summary>Part 002: labels, the Excel schedule and the 3D net of a net with two manholes, a fitting and two links.</summary>
    public class TextExcel3DTests : IDisposable
    {
        private readonly string dir = HostSession.Dir("testi");
        private readonly string dwg;
        private static readonly string Plugin = "NETLOAD " + typeof(CDPaletteReti).Assembly.Location;

        public TextExcel3DTests()
        {
            dwg = Path.Combine(dir, "dis.xml");
            Drawing(0.2);
        }

        public void Dispose()
        {
            HostSession.End();
            Directory.Delete(dir, true);
        }

        // A1 manhole 0.6x0.6 at 0,0; A2 fitting at 10,0; A3 round manhole at 10,10; T1 A1-A2, T2 A2-A3 (concrete) via 10,5.
        private void Drawing(double diameterT2)
        {
            // A1's bottom is Qt minus H, 100 - 1.2 = 98.8; this is both the Qf label and the Excel
            // Quota fondo.
            var a1 = new CdJunction { Nome = "A1", Qt = 100, H = 1.2, DimX = 0.6, DimY = 0.6, WallThick = 0.1, BaseThick = 0.15, Blocco = "Blocchi/pozzetto 60x60.dwg" };
            var a2 = new CdJunction { Nome = "A2", Tipo = CdJunction.JUNCTION_TYPE.FITTING, Shape = CdJunction.JUNCTION_SHAPE.CIRCLE, Qt = 99.5, DimX = 0.2, FittingType = "Raccordi/Tee/Tee 90.dwg" };
            var a3 = new CdJunction { Nome = "A3", Shape = CdJunction.JUNCTION_SHAPE.CIRCLE, Qt = 99, H = 1, DimX = 0.8, WallThick = 0.1, BaseThick = 0.15 };
            // T1 leaves A1 at its bottom plus OffsetIN, 98.8 + 0.2 = 99.0, and reaches the fitting
            // at its Qt of 99.5: a 0.5 m rise over 10 m, which is slope -5%.
            var t1 = new CdLink { Nome = "T1", Diameter = 0.1, Thickness = 0.01, OffsetIN = 0.2, J_in = "A1", J_out = "A2", Material = "PVC" };
            // T2 starts at the fitting's 99.5 and ends at A3's bottom 98 plus OffsetOUT 0.1 =
            // 98.1: a 1.4 m drop over the 10 m via 10,5, which is slope 14%.
            var t2 = new CdLink { Nome = "T2", Diameter = diameterT2, Thickness = 0.02, OffsetOUT = 0.1, J_in = "A2", J_out = "A3", Material = "Calcestruzzo" };
            // Written as text over the whole file, so a second call, as in
            // Draws3DAfterTheCheckAndDeletesIt, replaces the drawing.
            File.WriteAllText(dwg, new XElement("drawing",
                HostSession.NetLayer("Nord", "Acquedotto"),
                HostSession.Entity("INSERT", null, "RETE_Nord", a1, "0,0,100"), HostSession.Entity("INSERT", null, "RETE_Nord", a2, "10,0,99.5"), HostSession.Entity("INSERT", null, "RETE_Nord", a3, "10,10,99"),
                HostSession.Entity("POLYLINE2D", null, "RETE_Nord", t1, "0,0,0 10,0,0"), HostSession.Entity("POLYLINE2D", null, "RETE_Nord", t2, "10,0,0 10,5,0 10,10,0")).ToString());
        }

        private string Palette(params string[] lines)
        {
            // Unlike the palette tests, no SHOW is appended here; every run starts with net Nord
            // selected.
            return HostSession.Run(dwg, new[] { Plugin, "CDRETI", "NODE tvNet Nord" }.Concat(lines).ToArray());
        }

        private List<XElement> Entities(string type)
        {
            return XElement.Load(dwg).Elements("entity").Where(e => (string)e.Attribute("type") == type).ToList();
        }

        private Dictionary<string, string[]> Labels()
        {
            // The first xdata value names the labelled element, and texts keep their file order,
            // so an element's lines compare as an array.
            return Entities("TEXT").GroupBy(e => e.Element("xdata").Elements().First().Value)
                .ToDictionary(g => g.Key, g => g.Select(e => (string)e.Attribute("text")).ToArray());
        }

        private Dictionary<string, XElement> Solids()
        {
            // ToDictionary throws on a repeated name, so each element must have exactly one solid.
            return Entities("3DSOLID").ToDictionary(e => e.Element("xdata").Elements().First().Value);
        }

        private static double[] Pt(XElement v)
        {
            // An absent coordinate attribute makes the double cast throw.
            return new[] { (double)v.Attribute("x"), (double)v.Attribute("y"), (double)v.Attribute("z") };
        }

        private CdNet Net()
        {
            // Opening the drawing with no commands lets LoadFromDrawing read Nord from the host,
            // and later CadHost.Host.Dwg.Save calls write it back to dis.xml.
            HostSession.Run(dwg);
            CdNet net = new CdNet("Nord", "Acquedotto");
            net.LoadFromDrawing();
            return net;
        }

        [Fact]
        public void DrawsAndDeletesTheLabelsFromThePalette()
        {
            Palette("CLICK tsmi_DisegnaTesti");
            Dictionary<string, string[]> labels = Labels();
            Assert.Equal(new[] { "A1", "A2", "A3", "T1", "T2" }, labels.Keys.OrderBy(k => k));
            // Default labels are the node name, Qt and Qf, and the link name, D and i, each with
            // two decimals.
            Assert.Equal(new[] { "A1", "Qt=100.00", "Qf=98.80" }, labels["A1"]);
            Assert.Equal(new[] { "T2", "D=0.20", "i=14.00%" }, labels["T2"]);
            Palette("CLICK tsmi_CancellaTesti");
            Assert.Empty(Labels());
        }

        [Fact]
        public void TextSettingsAreSavedAndFollowedAfterARestart()
        {
            string file = new CdNetManager().GetNetworkSettingPath("Acquedotto");
            string saved = File.ReadAllText(file);
            try
            {
                // The first b_ok with height 0 is refused and its message closed by OK. Then Qf is
                // turned off, H and link length on, the height set to 0.25 and auto update on.
                Palette("CLICK tsmi_ImpostaTesti", "tb_altezza=0", "b_ok", "OK", "ck_nodo_Qf=0", "ck_nodo_H=1", "ck_ramo_L=1", "tb_altezza=0.25", "ck_aggiorna=1", "b_ok");
                // Ending the session makes the next run load the settings afresh from the file.
                HostSession.End();
                Palette("CLICK tsmi_DisegnaTesti");
                Assert.Equal(new[] { "A1", "Qt=100.00", "H=1.20" }, Labels()["A1"]);
                // L=10.00 is the horizontal length, while the schedule's 3D length is 10.01.
                Assert.Equal(new[] { "T1", "D=0.10", "L=10.00", "i=-5.00%" }, Labels()["T1"]);
                Assert.All(Entities("TEXT"), t => Assert.Equal("0.25", (string)t.Attribute("height")));
                Assert.Equal(1, new CdNetManager().NetworksSettings["Acquedotto"].TextAutoUpdate);
            }
            finally
            {
                File.WriteAllText(file, saved);
            }
        }

        [Fact]
        public void LabelsAreReplacedOnlyForTheGivenElementsWithTheDecimalsSet()
        {
            CdNet net = Net();
            NetSettings ns = new NetSettings { TextAutoUpdate = 0, TextNodi = "Nome,Qt", TextRami = "L" };
            // With TextAutoUpdate 0 this call draws nothing, as the empty Labels below shows. The
            // 3 sets the decimals, and the null lists label every element.
            net.DisegnaTesti(ns, 3, null, null);
            CadHost.Host.Dwg.Save();
            Assert.Empty(Labels());

            ns.TextAutoUpdate = 1;
            net.DisegnaTesti(ns, 3, null, null);
            net.Nodi[0].Qt = 101.5;
            net.Nodi[1].Qt = 0;
            // Only A1 is relabelled and its old texts are replaced. A2 keeps its earlier Qt 99.500
            // although its value is now 0.
            net.DisegnaTesti(ns, 3, new List<CdJunction> { net.Nodi[0] }, null);
            CadHost.Host.Dwg.Save();
            Assert.Equal(new[] { "A1", "Qt=101.500" }, Labels()["A1"]);
            Assert.Equal(new[] { "A2", "Qt=99.500" }, Labels()["A2"]);
            Assert.Equal(new[] { "L=10.000" }, Labels()["T2"]);
            // Three nodes with two lines each and two links with one line each give 8, so A1's old
            // texts were removed rather than added to.
            Assert.Equal(8, Entities("TEXT").Count);
        }

        [Fact]
        public void ExportsEveryJunctionAndLinkToExcel()
        {
            string xlsx = Path.Combine(dir, "abaco.xlsx");
            // The second line answers the save dialog with the file path.
            Palette("CLICK tsmi_excel", xlsx);
            using (SpreadsheetDocument doc = SpreadsheetDocument.Open(xlsx, false))
            {
                List<Sheet> sheets = doc.WorkbookPart.Workbook.Descendants<Sheet>().ToList();
                Assert.Equal(new[] { "Nodi", "Rami" }, sheets.Select(s => s.Name.Value));
                List<Dictionary<string, string>> nodi = Rows((WorksheetPart)doc.WorkbookPart.GetPartById(sheets[0].Id));
                List<Dictionary<string, string>> rami = Rows((WorksheetPart)doc.WorkbookPart.GetPartById(sheets[1].Id));
                Assert.Equal(new[] { "A1", "A2", "A3" }, nodi.Select(r => r["Nome"]));
                // Values are written as plain numbers without label formatting, so A1's bottom
                // appears as 98.8.
                Assert.Equal("98.8", nodi[0]["Quota fondo [m]"]);
                Assert.Equal("0.6", nodi[0]["Dimensione Y [m]"]);
                // The fitting type is the block file name without its folder and extension.
                Assert.Equal(new[] { "Raccordo", "Tee 90" }, new[] { nodi[1]["Tipo nodo"], nodi[1]["Tipo raccordo"] });
                // The fitting row has no wall thickness cell, so Rows gives it no such key.
                Assert.False(nodi[1].ContainsKey("Spessore pareti [m]"));
                Assert.Equal("0.8", nodi[2]["Diametro [m]"]);
                Assert.Equal(new[] { "T1", "T2" }, rami.Select(r => r["Nome"]));
                // T1 (PVC) uses mm, so 0.1 m becomes 100. Its 3D length is sqrt(10² + 0.5²) =
                // 10.0125, shown as 10.01, and its slope is -5.
                Assert.Equal(new[] { "[mm]", "100", "10.01", "-5" }, new[] { "Unità", "Diametro/Base", "Lunghezza 3D [m]", "Pendenza [%]" }.Select(k => rami[0][k]));
                // T2 (concrete) uses cm, so 0.2 m becomes 20 and 0.02 m becomes 2. Its drop is
                // 99.5 - 98.1 = 1.4.
                Assert.Equal(new[] { "[cm]", "20", "2", "1.4" }, new[] { "Unità", "Diametro/Base", "Spessore", "Dislivello [m]" }.Select(k => rami[1][k]));
            }
        }

        private static List<Dictionary<string, string>> Rows(WorksheetPart ws)
        {
            // Digits are stripped from a cell reference to leave its column, so B3 gives B;
            // InnerText is read as stored in the cell.
            List<Dictionary<string, string>> rows = ws.Worksheet.Descendants<Row>()
                .Select(r => r.Elements<Cell>().ToDictionary(c => c.CellReference.Value.TrimEnd("0123456789".ToCharArray()), c => c.InnerText)).ToList();
            // The first row supplies the headers, and each later row maps header text to value.
            // Cells absent from a row give no key, and a data cell in a column without a header
            // would throw.
            return rows.Skip(1).Select(r => r.ToDictionary(c => rows[0][c.Key], c => c.Value)).ToList();
        }

        [Fact]
        public void AnUnwritableScheduleGivesAMessage()
        {
            // A file can't be created under /proc. After OK the palette must still show Nord, so
            // the failure leaves the palette open.
            string output = Palette("CLICK tsmi_excel", "/proc/abaco.xlsx", "OK", "SHOW");
            Assert.Contains("Impossibile scrivere il file /proc/abaco.xlsx", output);
            Assert.Contains("tvNet:     Nord", output);
        }

        [Fact]
        public void Draws3DAfterTheCheckAndDeletesIt()
        {
            // T2 is widened to 1.2 m; with its walls and its 0.1 offset it no longer fits A3's 1 m
            // height, so the check names T2 and Cancel stops before drawing.
            Drawing(1.2);
            string output = Palette("CLICK tsmi_rete3D", "Cancel");
            Assert.Contains("Ramo T2:\nle dimesioni verticali", output.Replace("\r", ""));
            // The host view is moved, and its x and y match T2's middle vertex 10,5.
            Assert.Equal(new double[] { 10, 5, 10 }, CadHost.Host.View);
            Assert.Empty(Solids());

            // The 3D dialog gets an empty answer instead of b_ok, and T1 below still starts at
            // 0.3, half of A1's 0.6, not on A1's axis. OK then draws despite the failed check.
            Palette("CLICK tsmi_imposta3D", "ck_RamiAsse=1", "", "CLICK tsmi_rete3D", "OK");
            Dictionary<string, XElement> solids = Solids();
            Assert.Equal(0.3, Pt(solids["T1"].Elements("v").First())[0], 6);
            Assert.Equal(new[] { "A1", "A2", "A3", "T1", "T2" }, solids.Keys.OrderBy(k => k));
            // Solids go on the net layer plus _3D.
            Assert.All(solids.Values, s => Assert.Equal("RETE_Nord_3D", (string)s.Attribute("layer")));
            Assert.Equal(new[] { "BOX", "0.6", "0.1", "0.15" }, new[] { "primitive", "dimY", "wall", "base" }.Select(a => (string)solids["A1"].Attribute(a)));
            // A1's box runs from its bottom less the base, 98.8 - 0.15 = 98.65, up to Qt 100.
            Assert.Equal(new[] { 98.65, 100 }, solids["A1"].Elements("v").Select(v => Math.Round(Pt(v)[2], 6)));
            Assert.Equal(new[] { "CYLINDER", "0.8" }, new[] { "primitive", "diameter" }.Select(a => (string)solids["A3"].Attribute(a)));
            Assert.Equal(new[] { "PIPE", "1.2", "0.02" }, new[] { "primitive", "diameter", "thickness" }.Select(a => (string)solids["T2"].Attribute(a)));

            // Deletes every solid of the net, as the empty Solids below checks.
            Palette("CLICK tsmi_cancella3D");
            Assert.Empty(Solids());
        }

        [Fact]
        public void GeometricCheckNamesTheLinkTooHighOrTooWideForItsManhole()
        {
            // The net is built in memory, with no drawing behind it.
            CdNet net = new CdNet("Nord", "Acquedotto");
            net.Nodi.Add(new CdJunction { Nome = "P", H = 1, DimX = 0.6, DimY = 0.5 });
            net.Nodi.Add(new CdJunction { Nome = "F", Tipo = CdJunction.JUNCTION_TYPE.FITTING, DimX = 0.1 });
            CdLink link = new CdLink { Nome = "R", J_in = "P", J_out = "F", Diameter = 0.4, Thickness = 0.02, OffsetIN = 0.6 };
            net.Rami.Add(link);
            CdLink bad;
            // OffsetIN 0.6 plus a 0.4 pipe with 0.02 walls, 0.44 across, reaches 1.04, above P's H
            // of 1. The result is 0, with R named as the offending link.
            Assert.Equal(0, net.ControlloCoerenzaGeometrica(out bad));
            Assert.Same(link, bad);
            link.OffsetIN = 0.1;
            link.Diameter = 0.48;
            // Now 0.48 + 0.04 = 0.52 is wider than P's DimY of 0.5, so the result is -1.
            Assert.Equal(-1, net.ControlloCoerenzaGeometrica(out bad));
            Assert.Same(link, bad);
            link.Diameter = 0.4;
            // 0.1 + 0.44 fits under 1 and 0.44 fits within 0.5, so the result is 1 with no link
            // named.
            Assert.Equal(1, net.ControlloCoerenzaGeometrica(out bad));
            Assert.Null(bad);
        }

        [Fact]
        public void PipeEndsAreCutAtFittingsAndManholesOrExtendedToTheAxis()
        {
            CdNet net = Net();
            CdNetManager netMan = new CdNetManager();
            NetSettings ns = netMan.NetworksSettings["Acquedotto"];
            ns.NET3D_CutDistOnFitting = 0.25;
            ns.NET3D_ExtendLink = false;
            Net3DManager m3d = new Net3DManager(new TranslationManager(), net, netMan);
            // Five solids are drawn: three junctions and two links.
            Assert.Equal(5, m3d.Draw3DNet());
            CadHost.Host.Dwg.Save();
            // T1's axis starts at A1's bottom plus offset plus half the diameter and the wall:
            // 98.8 + 0.2 + 0.05 + 0.01 = 99.06. It climbs 0.05 per metre, so cut at x 0.3, half of
            // A1's 0.6, it is at 99.075.
            Assert.Equal(new[] { 0.3, 0, 99.075 }, Pt(Solids()["T1"].Elements("v").First()).Select(c => Math.Round(c, 6)));
            // T1 ends 0.25 short of the fitting at x 10. T2's later vertices run to y 9.6, which
            // is A3's axis at 10 less its 0.4 radius.
            Assert.Equal(new[] { 9.75, 5, 9.6 }, Solids()["T1"].Elements("v").Skip(1).Select(v => Pt(v)[0])
                .Concat(Solids()["T2"].Elements("v").Skip(1).Select(v => Math.Round(Pt(v)[1], 6))));

            ns.NET3D_ExtendLink = true;
            // Redrawing must leave one solid per element, or Solids would throw on the duplicate
            // names.
            Assert.Equal(5, m3d.Draw3DNet());
            CadHost.Host.Dwg.Save();
            // When extended, T1 starts on A1's axis at the 99.06 traced above.
            Assert.Equal(new[] { 0, 0, 99.06 }, Pt(Solids()["T1"].Elements("v").First()).Select(c => Math.Round(c, 6)));
            // T2 still starts 0.25 past the fitting but now reaches A3's axis at y 10: extension
            // applies at manholes, while the cut still applies at fittings.
            Assert.Equal(new[] { 0.25, 5, 10 }, Solids()["T2"].Elements("v").Select(v => Math.Round(Pt(v)[1], 6)));
        }
    }
}
