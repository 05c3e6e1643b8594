/*
 * Shows a borderless two-column grid for editing one network element: a junction (fitting or
 * manhole) or a link. Clicking the OK cell in the last row writes the edited values back to that
 * object. The constructor picks a layout, and the Init methods fill fixed rows that the event
 * handlers later read by index, so a row added or moved in one place must be matched in the
 * others. Dgv_CellValueChanged checks each edit and puts back the stored value when the input is
 * invalid. Link sizes are shown scaled by fs, AggiornaUdm rescales them when the unit changes, and
 * Escape cancels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

using Quatania.CDBIM_Materials;
using AcColor = Autodesk.AutoCAD.Colors.Color;

namespace Quatania.PaletteNets
{
    public class FormElementProperties : Form
    {
        /// <summary>
        /// The element being edited. The constructor and the click and change handlers all test
        /// junc before link, so if both are given only the junction is shown and saved.
        /// </summary>
        TranslationManager diz;
        CdJunction junc;
        CdLink link;

        /// <summary>
        /// Shared cell styles: labels left-aligned, values right-aligned, buttons centred. All
        /// three use the same bg and fg.
        /// </summary>
        DataGridViewCellStyle s_campo = new DataGridViewCellStyle();
        DataGridViewCellStyle s_valore = new DataGridViewCellStyle();
        DataGridViewCellStyle s_button = new DataGridViewCellStyle();

        System.Drawing.Color bg;
        System.Drawing.Color fg;

        CDMaterialManager cdmat;

        /// <summary>
        /// Fixed culture for every size that is formatted or parsed, so '.' is the decimal
        /// separator and ',' the thousands separator whatever the user's locale.
        /// </summary>
        CultureInfo ci = new CultureInfo("en-US");

        string decMask = "";
        string tiporete = "";
        /// <summary>
        /// Factor between a link's stored size and the number shown: shown = stored × fs. It starts
        /// at 1000 with "[mm]", so a link grid is first built with that unit whatever its material;
        /// 100 goes with "[cm]".
        /// </summary>
        double fs = 1000;
        string udm_link = "[mm]";

        CdNetManager nman;

        bool isForDefault;

        private System.ComponentModel.IContainer components = null;
        private DataGridView dgv;

        /// <summary>
        /// Both elements may be passed, but only the first non-null one, junc before link, picks
        /// the layout. _isForDefault is only passed on, inverted, to FormFitting.
        /// </summary>
        public FormElementProperties(TranslationManager _diz, CdJunction _junc, CdLink _link, CdNetManager _nman, string _tiporete, bool _isForDefault = false) : base()
        {
            // Must come first, because it creates dgv, which every later step uses.
            InitializeComponent();

            diz = _diz;
            junc = _junc;
            link = _link;
            nman = _nman;
            tiporete = _tiporete;
            isForDefault = _isForDefault;

            // Builds the standard numeric format for manhole sizes, e.g. NumDec 2 gives "N2", so
            // 1.5 is shown as "1.50".
            decMask = "N"+nman.Settings.NumDec.ToString();

            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;

            // Runs before the grid has any rows, so cell text is translated one string at a time
            // through diz.TrMsg in the Init methods.
            TranslateForm.Translate(Controls, diz);

            if (!isForDefault)
            {
                bg = CDPaletteCommand.BgColor3;
                fg = Color.Black;
            }
            else
            {
                bg = CDPaletteCommand.BgColor3;
                fg = Color.Black;
            }

            s_campo.Alignment = DataGridViewContentAlignment.MiddleLeft;
            s_campo.BackColor = bg;
            s_campo.ForeColor = fg;

            s_valore.Alignment = DataGridViewContentAlignment.MiddleRight;
            s_valore.BackColor = bg;
            s_valore.ForeColor = fg;

            s_button.Alignment = DataGridViewContentAlignment.MiddleCenter;
            s_button.BackColor = bg;
            s_button.ForeColor = fg;

            // The Init methods size the form from this height: rows × 25 + 5.
            dgv.RowTemplate.Height = 25;

            // Used only to fill the material combo boxes.
            cdmat = new CDMaterialManager(CDPaletteCommand.GetScenarioFolder());
            cdmat.LoadMaterials();

            if (junc != null)
            {
                InitJUNC();
            }
            else if (link != null)
            {
                InitLINK();
            }

            // Attached only after the grid is filled, so the values written while building it do
            // not go through validation or unit changes.
            dgv.KeyDown += Dgv_KeyDown;
            dgv.CellContentClick += Dgv_CellContentClick;
            dgv.CellValueChanged += Dgv_CellValueChanged;
        }

        /// <summary>
        /// Checks one edited value cell (column 1) against the fixed row layout of the current
        /// element; fittings get no checks.
        /// </summary>
        private void Dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // The values written here are not checked again: a reset to a stored size of 0 would
            // otherwise call this handler without end.
            dgv.CellValueChanged -= Dgv_CellValueChanged;
            if (e.ColumnIndex == 1 && junc != null && junc.Tipo == CdJunction.JUNCTION_TYPE.MANHOLE)
            {
                // Row 0 is the shape. Choosing Circolare turns row 4 into a read-only "NaN", which
                // OK later saves as a NaN DimY.
                if (e.RowIndex == 0)
                {
                    if ((string)dgv[1, 0].Value == diz.TrMsg("Rettangolare"))
                    {
                        dgv[0, 3].Value = diz.TrMsg("Dim. interna X [m]");
                        dgv[0, 4].Value = diz.TrMsg("Dim. interna Y [m]");
                        dgv[1, 4].ReadOnly = false;
                        // Going back to rectangular with no stored DimY falls back to DimX, which
                        // gives a square.
                        if (!junc.DimY.Equals(Double.NaN))
                            dgv[1, 4].Value = junc.DimY.ToString(decMask, ci);
                        else
                            dgv[1, 4].Value = junc.DimX.ToString(decMask, ci);
                    }
                    else
                    {
                        dgv[0, 3].Value = diz.TrMsg("Diametro interno [m]");
                        dgv[0, 4].Value = diz.TrMsg("-");
                        dgv[1, 4].ReadOnly = true;
                        dgv[1, 4].Value = Double.NaN.ToString(ci);
                    }
                }
                else if (e.RowIndex > 2)
                {
                    // Rows 3 to 6 are X or diameter, Y, wall and base. Text that does not parse,
                    // or a value of 0 or less, is replaced by the stored size. The "NaN" in row 4
                    // parses as NaN, and NaN <= 0 is false, so it is kept.
                    if (!Double.TryParse((string)dgv[e.ColumnIndex, e.RowIndex].Value, NumberStyles.Float | NumberStyles.AllowThousands, ci, out double v) || v <= 0)
                    {
                        if (e.RowIndex == 3)
                            dgv[e.ColumnIndex, e.RowIndex].Value = junc.DimX.ToString(decMask, ci);
                        else if (e.RowIndex == 4)
                            dgv[e.ColumnIndex, e.RowIndex].Value = junc.DimY.ToString(decMask, ci);
                        else if (e.RowIndex == 5)
                            dgv[e.ColumnIndex, e.RowIndex].Value = junc.WallThick.ToString(decMask, ci);
                        else
                            dgv[e.ColumnIndex, e.RowIndex].Value = junc.BaseThick.ToString(decMask, ci);
                    }
                }
            }
            else if (e.ColumnIndex == 1 && link != null)
            {
                if (e.RowIndex == 0)
                {
                    // Changing the link type only relabels row 7; its value is kept.
                    if ((string)dgv[1, 0].Value == diz.TrMsg("Tubazione"))
                    {
                        dgv[0, 7].Value = diz.TrMsg("Descrizione");
                    }
                    else
                    {
                        dgv[0, 7].Value = diz.TrMsg("Equipaggiamento");
                    }
                }
                else if (e.RowIndex == 1)
                {
                    // Only the cell text is lowercased before it is compared with the two
                    // translated material names.
                    var v = ((string)dgv[1, 1].Value).ToLower();
                    double fsPrec = fs;
                    if (v == diz.TrMsg("calcestruzzo") || v == diz.TrMsg("cemento"))
                    {
                        fs = 100;
                        udm_link = "[cm]";
                    }
                    else
                    {
                        fs = 1000;
                        udm_link = "[mm]";
                    }
                    // Passes the old factor so the shown sizes are converted. For example, going
                    // from mm to cm turns 250.0 into 25.0.
                    AggiornaUdm(fsPrec);
                }
                else if (e.RowIndex == 3)
                {
                    // Diameter and thickness must be above 0, but height (row 4) may be 0. A bad
                    // value is replaced by the stored size times the current fs.
                    if (!Double.TryParse((string)dgv[1, 3].Value, NumberStyles.Float | NumberStyles.AllowThousands, ci, out double v) || v <= 0)
                        dgv[1, 3].Value = (link.Diameter * fs).ToString(decMask, ci);
                }
                else if (e.RowIndex == 4)
                {
                    if (!Double.TryParse((string)dgv[1, 4].Value, NumberStyles.Float | NumberStyles.AllowThousands, ci, out double v) || v < 0)
                        dgv[1, 4].Value = (link.Altezza * fs).ToString(decMask, ci);
                }
                else if (e.RowIndex == 5)
                {
                    if (!Double.TryParse((string)dgv[1, 5].Value, NumberStyles.Float | NumberStyles.AllowThousands, ci, out double v) || v <= 0)
                        dgv[1, 5].Value = (link.Thickness * fs).ToString(decMask, ci);
                }
                else if (e.RowIndex == 6)
                {
                    // Parsed with the current culture. Non-integers and counts below 1 go back to
                    // the stored count.
                    if (!Int32.TryParse((string)dgv[1, 6].Value, out int v) || v <= 0)
                        dgv[1, 6].Value = link.NumParallelPipes.ToString();
                }
            }
            // Re-attached on every path, since no branch returns early.
            dgv.CellValueChanged += Dgv_CellValueChanged;
        }

        private void Dgv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape closes the form as cancelled, and nothing is written back.
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// In the last row, column 0 is OK and the other column is Annulla, and either one closes
        /// the form. For a fitting, row 0 column 1 opens the fitting picker; for a link, row 2
        /// column 1 opens the section picker.
        /// </summary>
        private void Dgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == dgv.RowCount - 1 && junc != null)
            {
                if (e.ColumnIndex == 0)
                {
                    DialogResult = DialogResult.OK;

                    if (junc.Tipo == CdJunction.JUNCTION_TYPE.MANHOLE)
                    {
                        // Any shape text other than the translated "Rettangolare" is saved as
                        // CIRCLE.
                        junc.Shape = ((string)dgv[1, 0].Value == diz.TrMsg("Rettangolare"))
                            ? CdJunction.JUNCTION_SHAPE.RECTANGLE
                            : CdJunction.JUNCTION_SHAPE.CIRCLE;
                        junc.Material = (string)dgv[1, 1].Value;
                        junc.Descrizione = (string)dgv[1, 2].Value;
                        // The text was formatted with ci, so it is parsed back with ci. For a
                        // circular manhole, row 4 holds "NaN", which becomes DimY = NaN.
                        junc.DimX = Convert.ToDouble(dgv[1, 3].Value, ci);
                        junc.DimY = Convert.ToDouble(dgv[1, 4].Value, ci);
                        junc.WallThick = Convert.ToDouble(dgv[1, 5].Value, ci);
                        junc.BaseThick = Convert.ToDouble(dgv[1, 6].Value, ci);
                    }
                    else
                    {
                        junc.Material = (string)dgv[1, 1].Value;
                        junc.Descrizione = (string)dgv[1, 2].Value;
                    }
                }
                else if (e.ColumnIndex == 1)
                {
                    DialogResult = DialogResult.Cancel;
                }

                Close();
            }
            else if (e.RowIndex == dgv.RowCount - 1 && link != null)
            {
                if (e.ColumnIndex == 0)
                {
                    DialogResult = DialogResult.OK;

                    // Any type text other than the translated "Tubazione" is saved as
                    // INFRASTRUCTURE.
                    link.LinkType = ((string)dgv[1, 0].Value == diz.TrMsg("Tubazione"))
                        ? CdLink.LINK_TYPE.PIPE
                        : CdLink.LINK_TYPE.INFRASTRUCTURE;

                    link.Material = (string)dgv[1, 1].Value;
                    // Dividing by fs undoes the display scaling. For example, "250.0" with fs 1000
                    // is stored as 0.25, and "1,500.0" parses because the default number style
                    // allows thousands separators.
                    link.Diameter = Convert.ToDouble(dgv[1, 3].Value, ci) / fs;
                    link.Altezza = Convert.ToDouble(dgv[1, 4].Value, ci) / fs;
                    link.Thickness = Convert.ToDouble(dgv[1, 5].Value, ci) / fs;
                    // Uses the current culture. The change handler only keeps positive integers in
                    // this cell.
                    link.NumParallelPipes = Convert.ToInt32(dgv[1, 6].Value);
                    link.Equipment = (string)dgv[1,7].Value;
                }
                else
                {
                    DialogResult = DialogResult.Cancel;
                }

                Close();
            }
            else if (e.RowIndex == 0 && e.ColumnIndex == 1 && junc != null)
            {
                // Only a fitting has a picker here; a manhole's row 0 is a shape combo box.
                if (junc.Tipo == CdJunction.JUNCTION_TYPE.FITTING)
                {
                    bool isForFittingCall = true;
                    if(isForDefault)
                    {
                        // When editing defaults, FormFitting is told this is not a call for a
                        // fitting.
                        isForFittingCall = false;
                    }
                    
                    // Offers the fittings of the network kind given as _tiporete.
                    var frm = new FormFitting(diz, nman.NetFittings[tiporete], isForFittingCall, junc.FittingType);
                    // Opens the picker over the clicked cell by converting its grid position to
                    // screen coordinates.
                    var loc = PointToScreen(dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Location);
                    frm.Location = loc;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // Written straight to junc, so the new fitting stays even if the form is
                        // then closed with Annulla.
                        junc.FittingType = frm.SelectedPath;
                        // aggiorna dato su dgv
                        dgv[1, 0].Value = Path.GetFileNameWithoutExtension(junc.FittingType);
                    }
                    frm.Dispose();
                }
            }
            else if (e.RowIndex == 2 && e.ColumnIndex == 1 && link != null)
            {
                var form = new FormLinkSections(diz, nman, link.SezioneUtente);
                var loc = PointToScreen(dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Location);
                form.Location = loc;
                if(form.ShowDialog() == DialogResult.OK)
                {
                    // Written straight to the link, so the new section stays even if the form is
                    // later cancelled. An empty result shows "..." and leaves the sizes as they
                    // are.
                    link.SezioneUtente = form.SezUtente;
                    if(link.SezioneUtente == "")
                    {
                        dgv[e.ColumnIndex, e.RowIndex].Value = "...";
                    }
                    else
                    {
                        dgv[e.ColumnIndex, e.RowIndex].Value = form.Section.Nome + " - " + form.SectionElement.Nome;
                        // The material first, so its unit change does not rescale the section's sizes.
                        dgv[1, 1].Value = form.Section.Materiale;
                        // Each write runs the change handler with the fs in effect at that moment,
                        // so a section size of 0 or less is replaced by the stored size at that
                        // scale.
                        dgv[1, 3].Value = form.SectionElement.D_B.ToString("N1", ci);
                        dgv[1, 4].Value = form.SectionElement.H.ToString("N1", ci);
                        dgv[1, 5].Value = form.SectionElement.Th.ToString("N1", ci);
                        // Any unit text other than "[mm]" gives fs 100, and the label copies the
                        // section's unit text as it is.
                        if (form.Section.Udm == "[mm]")
                            fs = 1000;
                        else
                            fs = 100;
                        udm_link = form.Section.Udm;
                        // Here fsPrec equals fs, so only the labels change and the section's sizes
                        // are kept as they are.
                        AggiornaUdm(fs);
                        dgv.Update();
                    }
                }
                form.Dispose();
            }
        }

        /// <summary>
        /// After a change of unit (fs from fsPrec) the sizes shown in rows 3-5 are converted to the
        /// new unit, so they keep their stored value, and the labels show the new unit.
        /// </summary>
        void AggiornaUdm(double fsPrec)
        {
            // Label keys end with a space so the unit follows, e.g. "Altezza " + "[cm]".
            string[] campi = { "Diametro/Base ", "Altezza ", "Spessore " };
            for (int r = 3; r <= 5; r++)
            {
                dgv[0, r].Value = diz.TrMsg(campi[r - 3]) + udm_link;
                // Converts to the new unit while keeping the stored value: 250.0 with fsPrec 1000
                // and fs 100 becomes 250 / 1000 × 100 = 25.0. Text that does not parse is left as
                // it is.
                if (fs != fsPrec && Double.TryParse((string)dgv[1, r].Value, NumberStyles.Float | NumberStyles.AllowThousands, ci, out double v))
                    dgv[1, r].Value = (v / fsPrec * fs).ToString("N1", ci);
            }
        }

        void InitJUNC()
        {
            // Manholes get the full size layout; every other junction type is treated as a
            // fitting.
            if (junc.Tipo == CdJunction.JUNCTION_TYPE.MANHOLE)
            {
                InitJUNC_Manhole();
            }
            else
            {
                InitJUNC_Fitting();
            }
        }

        void InitJUNC_Fitting()
        {
            // Row layout: 0 fitting button, 1 material, 2 description, 3 OK/Annulla.
            dgv.ColumnCount = 2;
            dgv.RowCount = 4;

            dgv[0, 0] = new DataGridViewTextBoxCell();
            dgv[0, 0].Value = diz.TrMsg("Tipo raccordo");
            dgv[0, 0].ReadOnly = true;
            dgv[0, 0].Style = s_campo;

            DataGridViewButtonCell cellRaccordo = new DataGridViewButtonCell();
            // With no fitting chosen the button shows "..."; otherwise it shows the stored path's
            // file name without extension.
            if (junc.FittingType == "")
            {
                cellRaccordo.Value = "...";
            }
            else
            {
                string name = Path.GetFileNameWithoutExtension(junc.FittingType);
                cellRaccordo.Value = name;
            }
            cellRaccordo.FlatStyle = FlatStyle.Flat;
            dgv[1, 0] = cellRaccordo;
            dgv[1, 0].Style = s_button;

            dgv[0, 1] = new DataGridViewTextBoxCell();
            dgv[0, 1].Value = diz.TrMsg("Materiale");
            dgv[0, 1].ReadOnly = true;
            dgv[0, 1].Style = s_campo;

            DataGridViewComboBoxCell cellMateriale = new DataGridViewComboBoxCell();
            cellMateriale.FlatStyle = FlatStyle.Flat;
            cellMateriale.Style = s_valore;
            // Only materials of the technology-network category are offered. With none, a
            // placeholder entry is added so materiali[0] always exists.
            var materiali = cdmat.Materials.Where(mat=>mat.Category == cdmat.GetCDRetiTecnologicheCategory()).Select(u=>u.Name).ToList();
            if(materiali.Count() == 0)
            {
                materiali.Add(diz.TrMsg("Nessun Materiale"));
            }
            cellMateriale.Items.AddRange(materiali.ToArray());
            dgv[1, 1] = cellMateriale;
            if (materiali.Contains(junc.Material))
            {
                dgv[1, 1].Value = junc.Material;
            }
            else
            {
                dgv[1, 1].Value = materiali[0];
            }

            dgv[0, 2] = new DataGridViewTextBoxCell();
            dgv[0, 2].Value = diz.TrMsg("Descrizione");
            dgv[0, 2].ReadOnly = true;
            dgv[0, 2].Style = s_campo;

            dgv[1, 2] = new DataGridViewTextBoxCell();
            dgv[1, 2].Value = junc.Descrizione;
            dgv[1, 2].Style = s_valore;

            DataGridViewButtonCell cellOK = new DataGridViewButtonCell();
            cellOK.Value = diz.TrMsg("OK");
            cellOK.FlatStyle = FlatStyle.Flat;
            dgv[0, 3] = cellOK;
            dgv[0, 3].Style = s_button;

            DataGridViewButtonCell cellAnnulla = new DataGridViewButtonCell();
            cellAnnulla.Value = diz.TrMsg("Annulla");
            cellAnnulla.FlatStyle = FlatStyle.Flat;
            dgv[1, 3] = cellAnnulla;
            dgv[1, 3].Style = s_button;

            // 4 rows × 25 + 5 = 105 pixels.
            Height = dgv.RowCount * dgv.RowTemplate.Height + 5;
        }

        void InitJUNC_Manhole()
        {
            // Row layout: 0 shape, 1 material, 2 description, 3 X or diameter, 4 Y or "-", 5 wall,
            // 6 base, 7 OK/Annulla. Dgv_CellValueChanged and the OK branch read these exact
            // indices.
            dgv.ColumnCount = 2;
            dgv.RowCount = 8;

            dgv[0, 0] = new DataGridViewTextBoxCell();
            dgv[0, 0].Value = diz.TrMsg("Forma pozzetto");
            dgv[0, 0].ReadOnly = true;
            dgv[0, 0].Style = s_campo;

            DataGridViewComboBoxCell cellForma = new DataGridViewComboBoxCell();
            cellForma.Items.AddRange(new string[] { diz.TrMsg("Rettangolare"), diz.TrMsg("Circolare") });
            // Every shape other than RECTANGLE is shown as Circolare.
            if (junc.Shape == CdJunction.JUNCTION_SHAPE.RECTANGLE)
                cellForma.Value = diz.TrMsg("Rettangolare");
            else
                cellForma.Value = diz.TrMsg("Circolare");
            cellForma.FlatStyle = FlatStyle.Flat;
            dgv[1, 0] = cellForma;
            dgv[1, 0].Style = s_valore;

            dgv[0, 1] = new DataGridViewTextBoxCell();
            dgv[0, 1].Value = diz.TrMsg("Materiale");
            dgv[0, 1].ReadOnly = true;
            dgv[0, 1].Style = s_campo;

            DataGridViewComboBoxCell cellMateriale = new DataGridViewComboBoxCell();
            cellMateriale.FlatStyle = FlatStyle.Flat;
            cellMateriale.Style = s_valore;
            var materiali = cdmat.Materials.Where(mat => mat.Category == cdmat.GetCDRetiTecnologicheCategory()).Select(u => u.Name).ToList();
            if (materiali.Count() == 0)
            {
                materiali.Add(diz.TrMsg("Nessun Materiale"));
            }
            cellMateriale.Items.AddRange(materiali.ToArray());
            dgv[1, 1] = cellMateriale;
            if (materiali.Contains(junc.Material))
            {
                dgv[1, 1].Value = junc.Material;
            }
            else
            {
                dgv[1, 1].Value = materiali[0];
            }

            // Creates text cells for rows 2 to 6; the last row is left for the buttons.
            for (int r = 2; r < dgv.RowCount - 1; r++)
            {
                dgv[0, r] = new DataGridViewTextBoxCell();
                dgv[0, r].ReadOnly = true;
                dgv[0, r].Style = s_campo;

                dgv[1, r] = new DataGridViewTextBoxCell();
                dgv[1, r].Style = s_valore;
            }

            dgv[0, 2].Value = diz.TrMsg("Descrizione");
            dgv[1, 2].Value = junc.Descrizione;

            int row = 3;
            if (junc.Shape == CdJunction.JUNCTION_SHAPE.RECTANGLE)
            {
                dgv[0, row].Value = diz.TrMsg("Dimensione X [m]");
                dgv[1, row].Value = junc.DimX.ToString(decMask, ci);
                row++;
                dgv[0, row].Value = diz.TrMsg("Dimensione Y [m]");
                dgv[1, row].Value = junc.DimY.ToString(decMask, ci);
                row++;
            }
            else
            {
                dgv[0, row].Value = diz.TrMsg("Diametro [m]");
                dgv[1, row].Value = junc.DimX.ToString(decMask, ci);
                row++;
                dgv[0, row].Value = diz.TrMsg("-");
                // A circular manhole has no Y size, so the cell shows NaN and cannot be edited.
                dgv[1, row].Value = Double.NaN.ToString(ci);
                dgv[1, row].ReadOnly = true;
                row++;
            }

            dgv[0, row].Value = diz.TrMsg("Spessore pareti [m]");
            dgv[1, row].Value = junc.WallThick.ToString(decMask, ci);
            row++;
            dgv[0, row].Value = diz.TrMsg("Spessore fondo [m]");
            dgv[1, row].Value = junc.BaseThick.ToString(decMask, ci);
            row++;

            DataGridViewButtonCell cellOK = new DataGridViewButtonCell();
            cellOK.Value = diz.TrMsg("OK");
            cellOK.FlatStyle = FlatStyle.Flat;
            dgv[0, row] = cellOK;
            dgv[0, row].Style = s_button;

            DataGridViewButtonCell cellAnnulla = new DataGridViewButtonCell();
            cellAnnulla.Value = diz.TrMsg("Annulla");
            cellAnnulla.FlatStyle = FlatStyle.Flat;
            dgv[1, row] = cellAnnulla;
            dgv[1, row].Style = s_button;

            // 8 rows × 25 + 5 = 205 pixels.
            Height = dgv.RowCount * dgv.RowTemplate.Height + 5;
        }

        void InitLINK()
        {
            dgv.ColumnCount = 2;
            // Row layout: 0 type, 1 material, 2 section button, 3 diameter or base, 4 height, 5
            // thickness, 6 parallel count, 7 description or equipment, 8 OK/Annulla.
            dgv.RowCount = 9;

            int row = 0;
            dgv[0, row] = new DataGridViewTextBoxCell();
            dgv[0, row].Value = diz.TrMsg("Tipo");
            dgv[0, row].ReadOnly = true;
            dgv[0, row].Style = s_campo;

            DataGridViewComboBoxCell cellTipo = new DataGridViewComboBoxCell();
            cellTipo.FlatStyle = FlatStyle.Flat;
            cellTipo.Style = s_valore;
            cellTipo.Items.AddRange(new string[] { diz.TrMsg("Tubazione"), diz.TrMsg("Infrastruttura") });
            dgv[1, row] = cellTipo;
            if (link.LinkType == CdLink.LINK_TYPE.PIPE)
                dgv[1, row].Value = diz.TrMsg("Tubazione");
            else
                dgv[1, row].Value = diz.TrMsg("Infrastruttura");

            row++;
            dgv[0, row] = new DataGridViewTextBoxCell();
            dgv[0, row].Value = diz.TrMsg("Materiale");
            dgv[0, row].ReadOnly = true;
            dgv[0, row].Style = s_campo;

            DataGridViewComboBoxCell cellMateriale = new DataGridViewComboBoxCell();
            cellMateriale.FlatStyle = FlatStyle.Flat;
            cellMateriale.Style = s_valore;
            var materiali = cdmat.Materials.Where(mat => mat.Category == cdmat.GetCDRetiTecnologicheCategory()).Select(u => u.Name).ToList();
            if (materiali.Count() == 0)
            {
                materiali.Add(diz.TrMsg("Nessun Materiale"));
            }
            cellMateriale.Items.AddRange(materiali.ToArray());
            dgv[1, row] = cellMateriale;
            if (materiali.Contains(link.Material))
            {
                dgv[1, row].Value = link.Material;
            }
            else
            {
                dgv[1, row].Value = materiali[0];
            }

            row++;
            dgv[0, row] = new DataGridViewTextBoxCell();
            dgv[0, row].Value = diz.TrMsg("Sezioni utente");
            dgv[0, row].ReadOnly = true;
            dgv[0, row].Style = s_campo;
            DataGridViewButtonCell cellSezione = new DataGridViewButtonCell();
            // With no section chosen the button shows "..."; otherwise the text comes from the
            // link.
            if (link.SezioneUtente == "")
            {
                cellSezione.Value = "...";
            }
            else
            {
                string desc = link.DescrizioneSezUtente();
                cellSezione.Value = desc;
            }
            cellSezione.FlatStyle = FlatStyle.Flat;
            dgv[1, row] = cellSezione;
            dgv[1, row].Style = s_button;

            row++;
            dgv[0, row] = new DataGridViewTextBoxCell();
            // The unit is in the label text; AggiornaUdm refreshes it when fs changes later.
            dgv[0, row].Value = diz.TrMsg("Diametro/Base ") + udm_link;
            dgv[0, row].ReadOnly = true;
            dgv[0, row].Style = s_campo;
            dgv[1, row] = new DataGridViewTextBoxCell();
            // Sizes use one decimal ("N1"), unlike the manhole grid's decMask.
            dgv[1, row].Value = (link.Diameter*fs).ToString("N1", ci);
            dgv[1, row].Style = s_valore;

            row++;
            dgv[0, row] = new DataGridViewTextBoxCell();
            dgv[0, row].Value = diz.TrMsg("Altezza ") + udm_link;
            dgv[0, row].ReadOnly = true;
            dgv[0, row].Style = s_campo;
            dgv[1, row] = new DataGridViewTextBoxCell();
            dgv[1, row].Value = (link.Altezza * fs).ToString("N1", ci);
            dgv[1, row].Style = s_valore;

            row++;
            dgv[0, row] = new DataGridViewTextBoxCell();
            dgv[0, row].Value = diz.TrMsg("Spessore ") + udm_link;
            dgv[0, row].ReadOnly = true;
            dgv[0, row].Style = s_campo;
            dgv[1, row] = new DataGridViewTextBoxCell();
            dgv[1, row].Value = (link.Thickness * fs).ToString("N1", ci);
            dgv[1, row].Style = s_valore;

            row++;
            dgv[0, row] = new DataGridViewTextBoxCell();
            // The label is chosen from the type at build time; a later type change does not update
            // it.
            if (link.LinkType == CdLink.LINK_TYPE.PIPE)
                dgv[0, row].Value = diz.TrMsg("N° tubazioni parallele");
            else
                dgv[0, row].Value = diz.TrMsg("N° cavidotti paralleli");
            dgv[0, row].ReadOnly = true;
            dgv[0, row].Style = s_campo;
            dgv[1, row] = new DataGridViewTextBoxCell();
            dgv[1, row].Value = link.NumParallelPipes.ToString();
            dgv[1, row].Style = s_valore;

            row++;
            dgv[0, row] = new DataGridViewTextBoxCell();
            if (link.LinkType == CdLink.LINK_TYPE.PIPE)
                dgv[0, row].Value = diz.TrMsg("Descrizione");
            else
                dgv[0, row].Value = diz.TrMsg("Equipaggiamento");
            dgv[0, row].ReadOnly = true;
            dgv[0, row].Style = s_campo;
            dgv[1, row] = new DataGridViewTextBoxCell();
            dgv[1, row].Value = link.Equipment;
            dgv[1, row].Style = s_valore;
            row++;

            
            DataGridViewButtonCell cellOK = new DataGridViewButtonCell();
            cellOK.Value = diz.TrMsg("OK");
            cellOK.FlatStyle = FlatStyle.Flat;
            dgv[0, row] = cellOK;
            dgv[0, row].Style = s_button;

            DataGridViewButtonCell cellAnnulla = new DataGridViewButtonCell();
            cellAnnulla.Value = diz.TrMsg("Annulla");
            cellAnnulla.FlatStyle = FlatStyle.Flat;
            dgv[1, row] = cellAnnulla;
            dgv[1, row].Style = s_button;

            // 9 rows × 25 + 5 = 230 pixels.
            Height = dgv.RowCount * dgv.RowTemplate.Height + 5;
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null in this class, so only base.Dispose releases the grid.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the only control, a grid with no headers that fills the form. Users cannot add,
        /// delete or resize rows, so the layout built by the Init methods stays fixed.
        /// </summary>
        private void InitializeComponent()
        {
            dgv = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)dgv).BeginInit();
            SuspendLayout();

            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AllowUserToResizeRows = false;
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv.ColumnHeadersVisible = false;
            dgv.Dock = DockStyle.Fill;
            dgv.Location = new Point(0, 0);
            dgv.Name = "dgv";
            dgv.RowHeadersVisible = false;
            dgv.Size = new Size(286, 195);
            dgv.TabIndex = 1;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(286, 195);
            Controls.Add(dgv);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormElementProperties";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Proprietà Nodo";

            ((System.ComponentModel.ISupportInitialize)dgv).EndInit();
            ResumeLayout(false);
        }
    }
}
