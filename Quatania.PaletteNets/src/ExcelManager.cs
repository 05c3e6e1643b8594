/*
 * Exports a network's schedule to an .xlsx file. Export asks for a path and creates the package
 * with the Open XML SDK. It then adds one sheet for nodes and one for links through Foglio, fed by
 * the row lists from RigheNodi and RigheRami. Each list starts with a row of translated headers.
 * In those lists a null becomes a missing cell, a double a numeric cell and anything else an
 * inline string. Every failure, including one raised while building the rows, ends in a single
 * error box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Quatania.CADFactoryMgd;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Abaco della rete in un file .xlsx: un foglio dei nodi e uno dei rami, con i valori della lista dei
    /// dati della palette (numeri arrotondati come lì; celle vuote dove la lista non mostra il valore).
    /// </summary>
    public class ExcelManager
    {
        /// <summary>
        /// netMan supplies the decimal setting NumDec, net the nodes and links, and diz the
        /// translated texts.
        /// </summary>
        private CdNetManager netMan;
        private CdNet net;
        private TranslationManager diz;

        public ExcelManager(CdNetManager netMan, CdNet net, TranslationManager diz)
        {
            this.netMan = netMan;
            this.net = net;
            this.diz = diz;
        }

        /// <summary>
        /// Chiede dove salvare e scrive l'abaco; un file non scrivibile dà un messaggio.
        /// </summary>
        public void Export()
        {
            // The proposed file name is the network name with .xlsx added.
            SaveFileDialog sfd = new SaveFileDialog { Filter = "Excel (*.xlsx)|*.xlsx", DefaultExt = "xlsx", FileName = net.Nome + ".xlsx", Title = diz.TrMsg("Esporta abaco in EXCEL") };
            if (sfd.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                // The package is written out when the using block disposes it, so the success
                // prompt below runs only after the file is complete.
                using (SpreadsheetDocument doc = SpreadsheetDocument.Create(sfd.FileName, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
                {
                    WorkbookPart wb = doc.AddWorkbookPart();
                    wb.Workbook = new Workbook();
                    Sheets sheets = wb.Workbook.AppendChild(new Sheets());
                    // Sheet ids 1 and 2 must be unique within the workbook; Foglio writes them as
                    // given.
                    Foglio(wb, sheets, 1, diz.TrMsg("Nodi"), RigheNodi());
                    Foglio(wb, sheets, 2, diz.TrMsg("Rami"), RigheRami());
                }
                CADFactory.GetGeneralUtils().Prompt(diz.TrMsg("\nAbaco salvato in ") + sfd.FileName + "\n");
            }
            catch (Exception ex)
            {
                MessageBox.Show(diz.TrMsg("Impossibile scrivere il file ") + sfd.FileName + "\n" + ex.Message, "CIVIL Design", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns the rounded value boxed as a double, so Foglio writes it as a number. Math.Round
        /// rounds halves to even: R(0.125, 2) gives 0.12.
        /// </summary>
        private object R(double v, int dec)
        {
            return Math.Round(v, dec);
        }

        /// <summary>Intestazioni e una riga per nodo, come in TvJunkLink_AfterSelect.</summary>
        internal List<object[]> RigheNodi()
        {
            // The number of decimals used for all lengths and elevations on this sheet.
            int nd = netMan.Settings.NumDec;
            // The header row is built from Italian keys passed through diz, so the headers follow
            // the current language.
            List<object[]> righe = new List<object[]> { new[] { "Nome", "Tipo nodo", "Quota testa [m]", "Quota fondo [m]", "Altezza [m]", "Nome blocco",
                "Descrizione", "Tipo raccordo", "Materiale", "Dimensione X [m]", "Dimensione Y [m]", "Diametro [m]", "Spessore pareti [m]", "Spessore base [m]" }
                .Select(t => (object)diz.TrMsg(t)).ToArray() };
            foreach (CdJunction j in net.Nodi)
            {
                // Only wells get dimensions and thicknesses; fittings get the fitting type
                // instead, with its path and extension removed.
                bool pozzetto = j.Tipo == CdJunction.JUNCTION_TYPE.WELL;
                bool quad = j.Shape == CdJunction.JUNCTION_SHAPE.QUAD;
                righe.Add(new object[] { j.Nome, diz.TrMsg(pozzetto ? "Pozzetto" : "Raccordo"), R(j.Qt, nd), R(j.Qf, nd), R(j.H, nd), j.Blocco, j.Descrizione,
                    pozzetto ? null : Path.GetFileNameWithoutExtension(j.FittingType), j.Material,
                    pozzetto && quad ? R(j.DimX, nd) : null, pozzetto && quad ? R(j.DimY, nd) : null, pozzetto && !quad ? R(j.DimX, nd) : null,
                    pozzetto ? R(j.WallThick, nd) : null, pozzetto ? R(j.BaseThick, nd) : null });
            }
            return righe;
        }

        /// <summary>
        /// Intestazioni e una riga per ramo, come in TvJunkLink_AfterSelect: le misure della sezione nell'unità
        /// della lista ([mm], o [cm] per calcestruzzo e cemento), scritta nella colonna Unità.
        /// </summary>
        internal List<object[]> RigheRami()
        {
            int nd = netMan.Settings.NumDec;
            // If even one link is a carrier, two headers switch to the carrier wording for the
            // whole sheet.
            bool cavidotti = net.Rami.Any(l => l.LinkType == CdLink.LINK_TYPE.CARRIER);
            List<object[]> righe = new List<object[]> { new[] { "Nome", cavidotti ? "Equipaggiamento" : "Descrizione", "Materiale", "Sezione utente", "Unità",
                "Diametro/Base ", "Altezza ", "Spessore ", "Offset iniziale [m]", "Offset finale [m]", "Lunghezza 2D [m]", "Lunghezza 3D [m]",
                "Pendenza [%]", "Dislivello [m]", cavidotti ? "N° cavidotti paralleli" : "N° tubazioni parallele" }.Select(t => (object)diz.TrMsg(t).Trim()).ToArray() };
            foreach (CdLink l in net.Rami)
            {
                CdJunction jIn, jOut;
                double dislivello, pendenza;
                // The end nodes are needed by Lung3D, which returns the 3D length and gives the
                // drop and the slope through out parameters.
                net.GetLinkJunctions(l, out jIn, out jOut);
                double l3 = l.Lung3D(jIn, jOut, out dislivello, out pendenza);
                // The material is lower-cased and compared with the translated words for concrete
                // and cement; on a match the section is written in centimetres.
                bool cm = l.Material.ToLower() == diz.TrMsg("calcestruzzo") || l.Material.ToLower() == diz.TrMsg("cemento");
                // Turns metres into the unit of the Unità column: a diameter of 0.3 m becomes 30.0
                // in [cm] or 300.0 in [mm].
                double mult = cm ? 100.0 : 1000.0;
                // An empty user section and a zero height give empty cells. The slope is turned
                // into a percent, so 0.015 becomes 1.5. The pipe count is cast to double because
                // Foglio casts every non-double value to string, and a boxed int would throw
                // there.
                righe.Add(new object[] { l.Nome, l.Equipment, l.Material, l.SezioneUtente != "" ? l.DescrizioneSezUtente() : null, cm ? "[cm]" : "[mm]",
                    R(l.Diameter * mult, 1), l.Altezza != 0 ? R(l.Altezza * mult, 1) : null, R(l.Thickness * mult, 1), R(l.OffsetIN, nd), R(l.OffsetOUT, nd),
                    R(l.Lung2D(), nd), R(l3, nd), R(pendenza * 100, nd), R(dislivello, nd), (double)l.NumParallelPipes });
            }
            return righe;
        }

        /// <summary>
        /// Adds a worksheet part and links it to the workbook through a Sheet entry carrying the
        /// part's relationship id. Without that entry the part would not appear as a sheet.
        /// </summary>
        private static void Foglio(WorkbookPart wb, Sheets sheets, uint numero, string nome, List<object[]> righe)
        {
            WorksheetPart ws = wb.AddNewPart<WorksheetPart>();
            SheetData data = new SheetData();
            ws.Worksheet = new Worksheet(data);
            sheets.Append(new Sheet { Id = wb.GetIdOfPart(ws), SheetId = numero, Name = nome });
            for (int r = 0; r < righe.Count; r++)
            {
                // Spreadsheet rows are 1-based, so list index r becomes row r+1.
                Row row = new Row { RowIndex = (uint)(r + 1) };
                for (int c = 0; c < righe[r].Length; c++)
                {
                    object v = righe[r][c];
                    // A null is left out of the row, so the cell stays empty.
                    if (v == null)
                        continue;
                    // The column letter is 'A' plus the index, one letter only, so it covers up to
                    // 26 columns; the widest rows here have 15 (A to O). For r = 0 and c = 2 the
                    // reference is "C1".
                    string rif = (char)('A' + c) + (r + 1).ToString();
                    // Doubles become numeric cells; every other value is cast to string and stored
                    // inline, so a non-string value of another type throws here.
                    if (v is double)
                        row.Append(new Cell { CellReference = rif, CellValue = new CellValue((double)v) });
                    else
                        row.Append(new Cell { CellReference = rif, DataType = CellValues.InlineString, InlineString = new InlineString(new Text((string)v)) });
                }
                data.Append(row);
            }
        }
    }
}
