/*
 * Exports the entities picked in the active AutoCAD drawing to a KML file, converting their
 * coordinates from a user-chosen local system and geoid to WGS84. Start loads the native
 * conversion libraries and runs kmlGenerate. kmlGenerate asks native code for the selection and
 * copies its point records into managed arrays. It then shows the coordinate-system dialog,
 * registers the origin and destination geoids, and passes each entity kind through one of the
 * getArrayOf methods. Those methods call the native transformation and add the results to a shared
 * KmlManager, which writes the file once the user picks a path. Native buffers are held in
 * m_acadEnt and structPt until FreeUnmanagedMemory releases them.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using System.Globalization;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.EditorInput;
using SharpKml.Dom;
using SharpKml.Base;
using KmlConverter;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Quatania.ge_exp
{
    /// <summary>
    /// Holds the state of one export run. The selection arrays, the conversion system strings and
    /// the KmlManager are fields, so the getArrayOf methods only work after kmlGenerate has filled
    /// them in order.
    /// </summary>
    public class Main
    {
        /// <summary>
        /// Prefix that formatBlockDesc looks for at the start of a block description and keeps in
        /// front of its output; the marker's own characters are skipped while parsing.
        /// </summary>
        public static string k_blockrefIdf = "<abr>";
        public static string k_txtIdf = "<txt>";  //<txt>*<hAlign>*<vAlign>*<descr>
        /// <summary>
        /// Loaded by kmlGenerate only after a successful selection. It must exist before
        /// requestSystemCoord runs, because that method hands it to the dialog and reads its
        /// messages.
        /// </summary>
        private ResourceManager _rm;

        /// <summary>
        /// Empty until the dialog returns a non-empty code. kmlGenerate then copies it into
        /// sistemaIn as the source system for every conversion.
        /// </summary>
        protected string _originCartSystCode;
        protected string _originCartSystDesc;

        /// <summary>
        /// Cast to int and passed to every KmlManager add call. The dialog replaces it; the value
        /// dependOnEntity makes SetAltitudeMode pick a mode per entity kind instead.
        /// </summary>
        protected altitudeModeEnum _altitudeModeVal = altitudeModeEnum.clampToGround;

        /// <summary>
        /// Managed copy of the native selection record: the per-kind counts and the unmanaged
        /// pointers to each kind's point array. Those pointers stay owned here until
        /// FreeUnmanagedMemory releases and zeroes them.
        /// </summary>
        protected EntitaMgd m_acadEnt;
        /// <summary>
        /// Managed copies of each kind's point records, filled by getSelectionEntity. Lines use two
        /// consecutive records per line. Polylines, 3D faces and hatches use one record per vertex,
        /// with nVertPoly as the vertex index and 0 marking the first record of a new entity.
        /// </summary>
        protected PuntoMgd[] acadEntPunto;
        protected PuntoMgd[] acadEntLinee;
        protected PuntoMgd[] acadEntP2d;
        protected PuntoMgd[] acadEntPLw;
        protected PuntoMgd[] acadEntP3d;
        protected PuntoMgd[] acadEnt3dFace;
        protected PuntoMgd[] acadEntText;
        protected PuntoMgd[] acadEntMText;
        protected PuntoMgd[] acadEntBlockRef;
        protected PuntoMgd[] acadEntHatch;

        /// <summary>
        /// Pointer to the native selection record written by SelEnt; FreeUnmanagedMemory releases
        /// it together with the arrays it points to.
        /// </summary>
        protected IntPtr structPt = IntPtr.Zero;
        /// <summary>
        /// Returns 1 when the conversion libraries are ready; Start treats any other value as a
        /// load failure and skips the export.
        /// </summary>
        [DllImport("TestDll2005.dll",
            EntryPoint = "LoadTrasLibs", CharSet = CharSet.Unicode)]
        public static extern int LoadTrasLibs();

        /// <summary>
        /// Converts arraylen points in place from sistemaIn to sistemaOut. The array is marshalled
        /// In and Out, so the converted values come back in the same elements. Callers treat 0 as
        /// failure and 1 as success.
        /// </summary>
        [DllImport("TestDll2005.dll",
            EntryPoint = "TrasformaPtArrayOnGeoids", CharSet = CharSet.Unicode)]
        static extern int TrasformaPtArrayOnGeoids([MarshalAs(UnmanagedType.LPWStr)] StringBuilder sistemaIn,
                                                   [MarshalAs(UnmanagedType.LPWStr)] StringBuilder sistemaOut,
                                                   [MarshalAs(UnmanagedType.I4)] Int32 arraylen,
                                                   [In, Out] PtMgd[] ptArray);

        /// <summary>
        /// Lets the user select entities and returns, through structPtr, a native record laid out
        /// like EntitaMgd.
        /// </summary>
        [DllImport("GestioneDbAcad.arx", EntryPoint = "SelezionaEntita", ExactSpelling = true, CharSet = CharSet.Auto,
             CallingConvention = CallingConvention.StdCall)]
        public static extern bool SelEnt(out IntPtr structPtr);


        [DllImport("GestSistCoordinate.dll",
            EntryPoint = "InizializzaDesc", CharSet = CharSet.Unicode)]
        public static extern int InizializzaDesc
            (
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder Codice,
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder Descrizione,
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder cod_proj //sistema di proiezione

            );

        [DllImport("GestioneSistemiQuote.dll",
            EntryPoint = "gestioneQuote", CharSet = CharSet.Unicode)]
        public static extern int gestioneQuote([In, Out]
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder Descrizione,
            [In, Out]
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder Codice,
            [In, Out]
            [MarshalAs(UnmanagedType.I4)] ref int unita,

            [In, Out]//nome griglia geoid
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder nomeGriglia,

            [In, Out]
            [MarshalAs(UnmanagedType.I4)] ref int tipoInterp,

            [In, Out][MarshalAs(UnmanagedType.LPWStr)] StringBuilder msg
            );

        /// <summary>
        /// Registers a geoid for one side of the conversion. requestSystemCoord calls it twice,
        /// once per side, before any TrasformaPtArrayOnGeoids call, and shows an error when it
        /// returns 0.
        /// </summary>
        [DllImport("TestDll2005.dll",
            EntryPoint = "SetGeoid", CharSet = CharSet.Unicode)]
        public static extern int SetGeoid([MarshalAs(UnmanagedType.I4)] Int32 source, //0:origin - 1:destination
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder geoidcode,
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder gridfullpath,
            [MarshalAs(UnmanagedType.I4)] Int32 tipoInterp, [MarshalAs(UnmanagedType.I4)] Int32 unita);

        /// <summary>
        /// Releases what LoadTrasLibs set up; Start calls it once after kmlGenerate returns.
        /// </summary>
        [DllImport("TestDll2005.dll",
            EntryPoint = "LiberaTutto", CharSet = CharSet.Unicode)]
        public static extern void LiberaTutto();


        // funzione wrapper per la funzione di conversione sopra dichiarata
        public Vector TrasformaPunto(double x, double y, double z, ref Boolean trasf_error)
        {
            // Cleared first so that a value left over from an earlier call is not reported again.
            trasf_error = false;

            // The native conversion takes an array, so a single point is wrapped in a one-element
            // array of PtMgd values.
            PtMgd[] ptArray = new PtMgd[1];
            ptArray[0].val_X = x;
            ptArray[0].val_Y = y;
            ptArray[0].val_Z = z;

            // Uses sistemaIn and sistemaOut, which kmlGenerate sets only after the coordinate
            // dialog, so this wrapper is meaningful only from that point on.
            int locresult = TrasformaPtArrayOnGeoids(sistemaIn, sistemaOut, 1, ptArray);
            // On failure the vector is still built from whatever the array holds, so callers must
            // check trasf_error before using it.
            if (locresult == 0)
                trasf_error = true;
            // SharpKml's Vector takes latitude, longitude, altitude, so the converted Y goes in as
            // latitude and X as longitude; the polyline and face methods below use the same order.
            Vector trasP = new Vector(ptArray[0].val_Y, ptArray[0].val_X, ptArray[0].val_Z);
            return trasP;
        }


        //******************************** main app start here **************************
        public Main()
        {
        }

        /// <summary>
        /// Entry point for the command: each call builds a fresh Main, so no selection or dialog
        /// state carries over between runs.
        /// </summary>
        public static void Start()
        {
            if (LoadTrasLibs() == 1)
            {
                Main ls = new Main();
                ls.kmlGenerate();
                // Runs only after a successful LoadTrasLibs, once kmlGenerate has returned.
                LiberaTutto();
            }
            else
                MessageBox.Show("Errore in caricamento delle librerie di conversione.");
        }

        /// <summary>
        /// Source and target system codes for every TrasformaPtArrayOnGeoids call, created with
        /// capacity 64 in kmlGenerate just before the conversion phase.
        /// </summary>
        protected StringBuilder sistemaIn;
        protected StringBuilder sistemaOut;
        /// <summary>
        /// Collects every placemark added by the getArrayOf methods during one run; NumEnts then
        /// decides whether a save dialog is shown at all.
        /// </summary>
        private KmlManager kml = new KmlManager();
        /// <summary>
        /// Set to 1 by getMulty3dFace when it builds a combined face polygon, and reset to 0 at the
        /// start of each kmlGenerate run.
        /// </summary>
        protected int isInMulty3dFace = 0;
        protected SaveFileDialog formsave;
        /// <summary>
        /// Values for the first SetGeoid argument: 0 selects the origin side and 1 the destination
        /// side.
        /// </summary>
        protected int _originGeoid = 0;
        protected int _destGeoid = 1;
        /// <summary>
        /// Origin geoid settings copied from the dialog and passed unchanged to SetGeoid.
        /// </summary>
        protected StringBuilder _originGeoidCode;
        protected StringBuilder _originGeoidDesc;
        protected StringBuilder _originGeoidGridfullpath;
        protected int _originGeoidTipoInterp;
        protected int _originGeoidUnit;
        /// <summary>
        /// The destination geoid is fixed: its code plus these unit and interpolation values are
        /// what requestSystemCoord registers for the WGS84 side.
        /// </summary>
        protected StringBuilder _destGeoidCode = new StringBuilder("EGM96");
        protected int _destGeoidUnit = 2;
        protected int _destGeoidInterp = 2;
        /// <summary>
        /// Runs one export from start to finish: language, selection, counts, coordinate dialog,
        /// conversion of every entity kind, then saving. Each early return still reaches the
        /// finally block, which frees native memory and restores the culture and cursor.
        /// </summary>
        public void kmlGenerate()
        {
            // Replaces any record from an earlier call before selection, because
            // FreeUnmanagedMemory reads these pointer fields on the early-exit paths below.
            m_acadEnt = new EntitaMgd(0);

            // The language setting decides which resource strings appear. Both the UI and
            // formatting cultures switch, so messages and dialogs follow the same language.
            Language lang = SelectLanguage();
            if (lang == Language.English)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            }
            else
                if (lang == Language.Italian)
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("it-IT");
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
                }

            isInMulty3dFace = 0;
            Editor ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
            // Read after the language switch, so the later restores return to the chosen language
            // culture, not the one in effect before this method ran.
            CultureInfo origuiCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            CultureInfo origsysCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            Cursor saveCursor = Cursor.Current;
            try
            {
                // A cancelled or failed selection ends the run here. The finally block frees
                // again, which has no further effect because each pointer was already set to
                // IntPtr.Zero and FreeCoTaskMem ignores a zero pointer.
                if (!getSelectionEntity())
                {
                    FreeUnmanagedMemory();
                    return;
                }
                _rm = new System.Resources.ResourceManager("Quatania.ge_exp.MainText",
                                   Assembly.GetExecutingAssembly());
                if (_rm == null)
                    MessageBox.Show("Main.dll: not found text language resources!!!");

                // Prints one count per entity kind. The 3D-face count is divided by 4 because each
                // face contributes four point records, so 12 face records print as 3.
                ed.WriteMessage(_rm.GetString("ptNum") + m_acadEnt.nPuntiPunti.ToString()
                    + _rm.GetString("lineNum")
                    + m_acadEnt.nPuntiLinee.ToString()
                    + _rm.GetString("polyNum")
                    + m_acadEnt.nPuntiPoli2d.ToString()
                    + _rm.GetString("lwpoly")
                    + m_acadEnt.nPuntiPoliLw.ToString()
                    + _rm.GetString("3dpoly")
                    + m_acadEnt.nPuntiPoli3d.ToString()
                    + _rm.GetString("3dface")
                + (m_acadEnt.nPuntiFacce / 4).ToString()
                    + _rm.GetString("text")
                    + m_acadEnt.nPuntiText.ToString()
                    + _rm.GetString("mtext")
                    + m_acadEnt.nPuntiMText.ToString()
                    + _rm.GetString("blockref")
                    + m_acadEnt.nPuntiBlockRef.ToString()
                    + _rm.GetString("hatch")
                    + m_acadEnt.nPuntiHatch.ToString() + "\n");

                // Returns false when the dialog is cancelled or when the coordinate system or the
                // geoid was left empty; no conversion is attempted then.
                if (!requestSystemCoord())
                {
                    FreeUnmanagedMemory();
                    return;
                }
                ed.WriteMessage("You selected " + _originCartSystDesc + " as your local coordinate system\n");
                ed.WriteMessage("You selected " + _originGeoidDesc + " as your local geoid\n");

                Cursor.Current = Cursors.WaitCursor;

                // Every conversion in this run goes from the chosen local system to WGS84.
                sistemaIn = new StringBuilder(_originCartSystCode, 64);
                sistemaOut = new StringBuilder("WGS84", 64);

                // From here on the culture is en-US, so numbers that are turned into strings, such
                // as the coord values in the polyline and face methods, use a dot as decimal
                // separator; under it-IT 12.5 would become "12,5".
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

                // Init receives the language chosen at start, even though the thread culture is
                // now en-US. mainPtr gives KmlManager a reference to this instance.
                kml.Init(lang);
                kml.mainPtr = this;

                // Each step sets ret. A value other than 1 means a conversion failed, and the run
                // stops without writing a file; the finally block still frees memory and restores
                // culture and cursor.
                int ret = 0;
                KmlConverter.baseEntity[] subfolder;
                subfolder = getArrayOfPoint(ref ret);
                if (ret != 1)
                    return;

                subfolder = getArrayOfLine(ref ret);
                if (ret != 1)
                    return;

                subfolder = getArrayOfPoly2d(ref ret);
                if (ret != 1)
                    return;

                subfolder = getArrayOfPolyLw(ref ret);
                if (ret != 1)
                    return;

                subfolder = getArrayOfPoly3d(ref ret);
                if (ret != 1)
                    return;

                subfolder = getArrayOf3dFace(ref ret);
                if (ret != 1)
                    return;

                subfolder = getArrayOfText(ref ret);
                if (ret != 1)
                    return;

                subfolder = getArrayOfMText(ref ret);
                if (ret != 1)
                    return;

                subfolder = getArrayOfBlockRef(ref ret);
                if (ret != 1)
                    return;

                subfolder = getArrayOfHatch(ref ret);
                if (ret != 1)
                    return;

                // Hatch records are handed to KmlManager as they were read from the selection,
                // with the chosen altitude mode as an int.
                kml.AddHatches(acadEntHatch, (int)_altitudeModeVal);


                // All point data has already been copied into managed arrays and added to kml, so
                // the native buffers can go before the save dialog.
                FreeUnmanagedMemory();

                // The user culture comes back before the save dialog and messages, so they appear
                // in the chosen language.
                System.Threading.Thread.CurrentThread.CurrentUICulture = origuiCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = origsysCulture;

                Cursor.Current = saveCursor;

                // When nothing was added, the user is asked to select entities instead of being
                // shown an empty save dialog.
                int numEnts = kml.NumEnts();
                if (numEnts > 0)
                {
                    formsave = new SaveFileDialog();
                    formsave.AddExtension = true;
                    formsave.DefaultExt = ".kml";

                    // The file-type filter text comes from the resources, so it follows the chosen
                    // language.
                    formsave.Filter = _rm.GetString("filter");
                    if (formsave.ShowDialog() == DialogResult.OK)
                    {
                        string fileName = formsave.FileName;
                        kml.CreateKml(fileName);
                        string filedlg = _rm.GetString("filedlg1") + fileName + _rm.GetString("filedlg2");
                        // After writing, the user can choose to open the saved file straight away.
                        DialogResult dr = MessageBox.Show(null, filedlg, "CIVIL Design", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr == DialogResult.Yes)
                            Process.Start(fileName);
                    }
                }
                else
                {
                    ed.WriteMessage(_rm.GetString("select"));
                }
            }
            catch (Exception ex)
            {
                // Any exception during the export is reported on the command line rather than
                // propagated to the host.
                ed.WriteMessage(ex.Message);
            }
            finally
            {
                // Also when a conversion fails or an exception stops the export.
                FreeUnmanagedMemory();
                // Restores the culture that was in effect after the language switch, so a failure
                // in the en-US conversion phase does not leave the thread in en-US.
                System.Threading.Thread.CurrentThread.CurrentUICulture = origuiCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = origsysCulture;
                Cursor.Current = saveCursor;
            }
        }

        /// <summary>
        /// Releases each native buffer referenced by m_acadEnt, then the selection record itself,
        /// and zeroes every pointer so that later calls do nothing. The buffers are expected to
        /// come from the COM task allocator, since that is what FreeCoTaskMem releases. The managed
        /// arrays stay valid, because PtrToStructure copied the records into them.
        /// </summary>
        public void FreeUnmanagedMemory()
        {
            Marshal.FreeCoTaskMem(m_acadEnt.puntiPunto);
            m_acadEnt.puntiPunto = IntPtr.Zero;

            Marshal.FreeCoTaskMem(m_acadEnt.puntiLinee);
            m_acadEnt.puntiLinee = IntPtr.Zero;

            Marshal.FreeCoTaskMem(m_acadEnt.puntiPolilinee2d);
            m_acadEnt.puntiPolilinee2d = IntPtr.Zero;

            Marshal.FreeCoTaskMem(m_acadEnt.puntiPolilineeLw);
            m_acadEnt.puntiPolilineeLw = IntPtr.Zero;

            Marshal.FreeCoTaskMem(m_acadEnt.puntiPolilinee3d);
            m_acadEnt.puntiPolilinee3d = IntPtr.Zero;

            Marshal.FreeCoTaskMem(m_acadEnt.puntiFacce);
            m_acadEnt.puntiFacce = IntPtr.Zero;

            Marshal.FreeCoTaskMem(m_acadEnt.puntiText);
            m_acadEnt.puntiText = IntPtr.Zero;

            Marshal.FreeCoTaskMem(m_acadEnt.puntiMText);
            m_acadEnt.puntiMText = IntPtr.Zero;

            Marshal.FreeCoTaskMem(m_acadEnt.puntiBlockRef);
            m_acadEnt.puntiBlockRef = IntPtr.Zero;

            Marshal.FreeCoTaskMem(m_acadEnt.puntiHatch);
            m_acadEnt.puntiHatch = IntPtr.Zero;

            Marshal.FreeCoTaskMem(structPt);
            structPt = IntPtr.Zero;
        }

        /// <summary>
        /// Reads Language.set from the folder that holds this assembly and compares its whole
        /// content, upper-cased, with ITA and ENG. A missing or unreadable file and any other
        /// content give Italian, and so does a trailing newline: "ENG\r\n" does not match.
        /// </summary>
        protected Language SelectLanguage()
        {
            StringBuilder str = new StringBuilder("Language.set");
            String langStr;
            Language lang;

            try
            {
                String fileName = str.ToString();
                Assembly assem = Assembly.GetExecutingAssembly();
                String assemName = assem.Location;
                // Cuts the assembly path just after its last backslash, so "dir\sub\Main.dll"
                // becomes "dir\sub\" and the file name can be appended directly.
                int i = assemName.LastIndexOf("\\");
                assemName = assemName.Remove(i + 1);
                using (StreamReader inFile = new StreamReader(assemName + fileName))
                    langStr = inFile.ReadToEnd();
            }
            catch (Exception)
            {
                return Language.Italian;
            }
            lang = Language.Italian;
            if (langStr.ToUpper() == "ITA")
                lang = Language.Italian;
            else
                if (langStr.ToUpper() == "ENG")
                    lang = Language.English;
            return lang;
        }

        /// <summary>
        /// Formats a number as integer part, dot, fractional digits, independent of the culture's
        /// decimal separator. For -12.25 the integer part is "-12" and the fraction is "-0.25",
        /// from which the first three characters are dropped, giving "-12.25". For 3.5 the fraction
        /// is "0.5", from which two characters are dropped, giving "3.5". A whole number such as 7
        /// has fraction "0", which is too short to trim, giving "7.0".
        /// </summary>
        public string convertString(Double number)
        {
            String block1 = (Math.Sign(number) * Math.Floor(Math.Abs(number))).ToString();
            String block2 = (number - Math.Sign(number) * Math.Floor(Math.Abs(number))).ToString("0.###############");
            if (Math.Sign(number) == -1)
            {
                if (block2.Length > 3)
                    return block1 + "." + block2.Substring(3);
                else
                    return block1 + "." + block2;
            }
            else
            {
                if (block2.Length > 2)
                    return block1 + "." + block2.Substring(2);
                else
                    return block1 + "." + block2;
            }
        }

        /// <summary>
        /// Counts entities rather than records: only the first record of each entity has nVertPoly
        /// 0, so the vertex indexes 0,1,2,0,1 give 2.
        /// </summary>
        public int numEntity(PuntoMgd[] entity)
        {
            int i;
            int num = 0;
            for (i = 0; i < entity.Length; i++)
            {
                if (entity[i].nVertPoly == 0)
                {
                    num++;
                }
            }
            return num;
        }


        /// <summary>
        /// Walks the records from last to first and starts a new group whenever the layer changes
        /// from the previous record. It adds one entry per group to pts_polygon_list and counts the
        /// records in it. Layers A,A,B,B,B give 2 groups with counts 3 and 2; a layer that
        /// reappears after another one starts a further group.
        /// </summary>
        public int num3dfaceEntity(PuntoMgd[] entity, ref List<int> pts_polygon_list)
        {
            int i;
            int num = 0;
            string layer = "";

            for (i = entity.Length - 1; i >= 0; i--)
            {
                if (entity[i].layer != layer)
                {
                    num++;
                    layer = entity[i].layer;
                    pts_polygon_list.Add(0);
                }
                pts_polygon_list[num - 1]++;
            }
            return num;
        }


        /// <summary>
        /// Shows the coordinate-system dialog and stores its choices. It returns true only when the
        /// dialog was confirmed and both the coordinate system code and the geoid code are
        /// non-empty. SetGeoid failures show a message but do not change the result.
        /// </summary>
        public bool requestSystemCoord()
        {

            bool returnVal = false;
            // phase 1 : coordinate system
            StringBuilder codice = new StringBuilder("", 20);
            StringBuilder descrizione = new StringBuilder("", 500);

            StringBuilder cartsystcod = new StringBuilder("", 10);

            // Cleared before the dialog, so a cancelled dialog leaves the origin code empty.
            _originCartSystCode = codice.ToString();

            SelSystem myDlg = new SelSystem(codice, descrizione, cartsystcod, _rm, _altitudeModeVal);
            if (myDlg.ShowDialog() == DialogResult.OK)
            {
                Cursor saveCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                // Stored as soon as the dialog is confirmed, even when the checks below then make
                // the method return false.
                _altitudeModeVal = myDlg.AltitudeMode;

                // A missing coordinate system leaves returnVal false; the geoid branch below can
                // set it to false but never back to true.
                if (myDlg.Codice.ToString() == "")
                {
                    returnVal = false;
                    MessageBox.Show(_rm.GetString("origin_cart"));
                }
                else
                {
                    returnVal = true;
                    _originCartSystCode = myDlg.Codice?.ToString() ?? "";
                    _originCartSystDesc = myDlg.CartSystDesc.ToString();
                }

                if (myDlg.Geoidcode.ToString() == "")
                {
                    returnVal = false;
                    MessageBox.Show(_rm.GetString("origin_geoid"));
                }
                else
                {
                    // The StringBuilder instances returned by the dialog are kept and passed
                    // straight to SetGeoid.
                    _originGeoidCode = myDlg.Geoidcode;
                    _originGeoidGridfullpath = myDlg.Gridfullpath;
                    _originGeoidDesc = myDlg.OriginGeoidDesc;
                    _originGeoidTipoInterp = myDlg.GeotipoInterp;
                    _originGeoidUnit = myDlg.Geounit;

                    int result = SetGeoid(_originGeoid, _originGeoidCode, _originGeoidGridfullpath, _originGeoidTipoInterp, _originGeoidUnit);
                    if (result == 0)
                        MessageBox.Show(_rm.GetString("origin_geoid_err"));

                    // The destination geoid is given by its code, unit and interpolation only; its
                    // grid path is an empty string.
                    StringBuilder blankGridfullPath = new StringBuilder("", 20);
                    result = SetGeoid(_destGeoid, _destGeoidCode, blankGridfullPath, _destGeoidInterp, _destGeoidUnit);
                    if (result == 0)
                        MessageBox.Show(_rm.GetString("dest_geoid_err"));
                }
                Cursor.Current = saveCursor;
            }
            return returnVal;
        }

        /// <summary>
        /// Calls the native selection and, when it succeeds, copies the native record and then each
        /// kind's point array into managed memory. Each array is read as consecutive PuntoMgd
        /// records spaced by their marshalled size, so the native layout must match PuntoMgd
        /// exactly. A kind with a count of 0 gets an empty array and its pointer is not read.
        /// </summary>
        public bool getSelectionEntity()
        {
            bool flagSel = SelEnt(out structPt);

            if (flagSel)
            {
                m_acadEnt = (EntitaMgd)Marshal.PtrToStructure(structPt, typeof(EntitaMgd));


                acadEntPunto = new PuntoMgd[m_acadEnt.nPuntiPunti];
                IntPtr ptTmpPunto = m_acadEnt.puntiPunto;
                for (int i = 0; i < m_acadEnt.nPuntiPunti; i++)
                {
                    acadEntPunto[i] = new PuntoMgd();
                    acadEntPunto[i] = (PuntoMgd)Marshal.PtrToStructure(ptTmpPunto, typeof(PuntoMgd));
                    ptTmpPunto += Marshal.SizeOf(acadEntPunto[i]);
                }

                acadEntLinee = new PuntoMgd[m_acadEnt.nPuntiLinee];
                ptTmpPunto = m_acadEnt.puntiLinee;
                for (int i = 0; i < m_acadEnt.nPuntiLinee; i++)
                {
                    acadEntLinee[i] = new PuntoMgd();
                    acadEntLinee[i] = (PuntoMgd)Marshal.PtrToStructure(ptTmpPunto, typeof(PuntoMgd));
                    ptTmpPunto += Marshal.SizeOf(acadEntLinee[i]);
                }
                acadEntP2d = new PuntoMgd[m_acadEnt.nPuntiPoli2d];
                ptTmpPunto = m_acadEnt.puntiPolilinee2d;
                for (int i = 0; i < m_acadEnt.nPuntiPoli2d; i++)
                {
                    acadEntP2d[i] = new PuntoMgd();
                    acadEntP2d[i] = (PuntoMgd)Marshal.PtrToStructure(ptTmpPunto, typeof(PuntoMgd));
                    ptTmpPunto += Marshal.SizeOf(acadEntP2d[i]);
                }
                acadEntPLw = new PuntoMgd[m_acadEnt.nPuntiPoliLw];
                ptTmpPunto = m_acadEnt.puntiPolilineeLw;
                for (int i = 0; i < m_acadEnt.nPuntiPoliLw; i++)
                {
                    acadEntPLw[i] = new PuntoMgd();
                    acadEntPLw[i] = (PuntoMgd)Marshal.PtrToStructure(ptTmpPunto, typeof(PuntoMgd));
                    ptTmpPunto += Marshal.SizeOf(acadEntPLw[i]);
                }
                acadEntP3d = new PuntoMgd[m_acadEnt.nPuntiPoli3d];
                ptTmpPunto = m_acadEnt.puntiPolilinee3d;
                for (int i = 0; i < m_acadEnt.nPuntiPoli3d; i++)
                {
                    acadEntP3d[i] = new PuntoMgd();
                    acadEntP3d[i] = (PuntoMgd)Marshal.PtrToStructure(ptTmpPunto, typeof(PuntoMgd));
                    ptTmpPunto += Marshal.SizeOf(acadEntP3d[i]);
                }
                acadEnt3dFace = new PuntoMgd[m_acadEnt.nPuntiFacce];
                ptTmpPunto = m_acadEnt.puntiFacce;
                for (int i = 0; i < m_acadEnt.nPuntiFacce; i++)
                {
                    acadEnt3dFace[i] = new PuntoMgd();
                    acadEnt3dFace[i] = (PuntoMgd)Marshal.PtrToStructure(ptTmpPunto, typeof(PuntoMgd));
                    ptTmpPunto += Marshal.SizeOf(acadEnt3dFace[i]);
                }

                acadEntText = new PuntoMgd[m_acadEnt.nPuntiText];
                ptTmpPunto = m_acadEnt.puntiText;
                for (int i = 0; i < m_acadEnt.nPuntiText; i++)
                {
                    acadEntText[i] = new PuntoMgd();
                    acadEntText[i] = (PuntoMgd)Marshal.PtrToStructure(ptTmpPunto, typeof(PuntoMgd));
                    ptTmpPunto += Marshal.SizeOf(acadEntText[i]);
                }

                acadEntMText = new PuntoMgd[m_acadEnt.nPuntiMText];
                ptTmpPunto = m_acadEnt.puntiMText;
                for (int i = 0; i < m_acadEnt.nPuntiMText; i++)
                {
                    acadEntMText[i] = new PuntoMgd();
                    acadEntMText[i] = (PuntoMgd)Marshal.PtrToStructure(ptTmpPunto, typeof(PuntoMgd));
                    ptTmpPunto += Marshal.SizeOf(acadEntMText[i]);
                }

                acadEntBlockRef = new PuntoMgd[m_acadEnt.nPuntiBlockRef];
                ptTmpPunto = m_acadEnt.puntiBlockRef;
                for (int i = 0; i < m_acadEnt.nPuntiBlockRef; i++)
                {
                    acadEntBlockRef[i] = new PuntoMgd();
                    acadEntBlockRef[i] = (PuntoMgd)Marshal.PtrToStructure(ptTmpPunto, typeof(PuntoMgd));
                    ptTmpPunto += Marshal.SizeOf(acadEntBlockRef[i]);
                }

                acadEntHatch = new PuntoMgd[m_acadEnt.nPuntiHatch];
                ptTmpPunto = m_acadEnt.puntiHatch;
                for (int i = 0; i < m_acadEnt.nPuntiHatch; i++)
                {
                    acadEntHatch[i] = new PuntoMgd();
                    acadEntHatch[i] = (PuntoMgd)Marshal.PtrToStructure(ptTmpPunto, typeof(PuntoMgd));
                    ptTmpPunto += Marshal.SizeOf(acadEntHatch[i]);
                }

            }
            return flagSel;
        }

        /// <summary>
        /// Applies the altitude mode to one entity. With dependOnEntity, lines, 2D polylines, text,
        /// multiline text and block references are clamped to the ground, and all other kinds
        /// (points, lightweight and 3D polylines, 3D faces, hatches) are placed relative to the
        /// ground. Any other mode is applied as is.
        /// </summary>
        public void SetAltitudeMode(KmlConverter.baseEntity ent, AcadEntType entType)
        {
            if (_altitudeModeVal == altitudeModeEnum.dependOnEntity)
            {
                if (entType == AcadEntType.acadEntLinee || entType == AcadEntType.acadEntP2d ||
                    entType == AcadEntType.acadEntText || entType == AcadEntType.acadEntMText || entType == AcadEntType.acadEntBlockRef)
                    ent.setAltitudeMode(altitudeModeEnum.clampToGround);
                else
                    ent.setAltitudeMode(altitudeModeEnum.relativeToGround);
            }
            else
                ent.setAltitudeMode(_altitudeModeVal);
        }


        /// <summary>
        /// Converts all points in one native call and adds one point placemark per record. It
        /// returns null; the outcome is reported only through ret, which stays 1 when there are no
        /// points.
        /// </summary>
        public baseEntity[] getArrayOfPoint(ref int ret)
        {

            ret = 1;

            // gestione Punti
            if (m_acadEnt.nPuntiPunti > 0)
            {
                PtMgd[] ptArray = new PtMgd[m_acadEnt.nPuntiPunti];
                for (int i2 = 0; i2 < m_acadEnt.nPuntiPunti; i2++)
                {
                    ptArray[i2].val_X = acadEntPunto[i2].val_1_X;
                    ptArray[i2].val_Y = acadEntPunto[i2].val_2_Y;
                    ptArray[i2].val_Z = acadEntPunto[i2].val_3_Z;
                }

                // A failed conversion leaves ret at 0 and adds no points, which makes kmlGenerate
                // stop.
                ret = TrasformaPtArrayOnGeoids(sistemaIn, sistemaOut, m_acadEnt.nPuntiPunti, ptArray);
                if (ret == 1)
                {
                    for (int z = 0; z < m_acadEnt.nPuntiPunti; z++)
                    {
                        int altitudeModeVal = (int)_altitudeModeVal;
                        kml.AddPoint(ptArray[z].val_X, ptArray[z].val_Y, ptArray[z].val_Z, acadEntPunto[z].layer, altitudeModeVal);
                    }
                }
            }
            return null;
        }

        public baseEntity[] getArrayOfLine(ref int ret)
        {
            ret = 1;

            for (int i2 = 0; i2 < (m_acadEnt.nPuntiLinee / 2); i2++)
            {
                PtMgd[] ptArray = new PtMgd[2];

                for (int i1 = 0; i1 < 2; i1++)
                {
                    ptArray[i1].val_X = acadEntLinee[i1 + 2 * i2].val_1_X;
                    ptArray[i1].val_Y = acadEntLinee[i1 + 2 * i2].val_2_Y;
                    ptArray[i1].val_Z = acadEntLinee[i1 + 2 * i2].val_3_Z;
                }

                ret = TrasformaPtArrayOnGeoids(sistemaIn, sistemaOut, ptArray.Length, ptArray);
                // Stops at the first failed line. Lines added before it stay in kml, but ret 0
                // makes kmlGenerate end without saving.
                if (ret == 0)
                {
                    break;
                }

                int altitudeModeVal = (int)_altitudeModeVal;
                // Color, transparency and layer come from the first record of the pair.
                int color = acadEntLinee[i2 * 2].color_transparency;
                int colorRed = acadEntLinee[i2 * 2].color_red;
                int colorGreen = acadEntLinee[i2 * 2].color_green;
                int colorBlue = acadEntLinee[i2 * 2].color_blue;
                String layer = acadEntLinee[i2 * 2].layer;

                kml.AddLine(ptArray, color, colorRed, colorGreen, colorBlue, layer, altitudeModeVal);
            }
            return null;
        }
        /// <summary>
        /// Converts every 2D polyline vertex in one native call, then rebuilds the polylines by
        /// walking the records from last to first. Each vertex is appended to the current
        /// collection. When a record with nVertPoly 0 is reached, the collection holds one complete
        /// polyline in reverse vertex order and is emitted with that record's style. The record at
        /// index 0 is handled after the loop.
        /// </summary>
        public baseEntity[] getArrayOfPoly2d(ref int ret)
        {
            ret = 1;
            int i2 = 0;
            int num;

            coord[] arrayCoord;

            num = numEntity(acadEntP2d);
            if (num > 0)
            {
                // num becomes the index used after the loop: it is decremented once per polyline
                // emitted inside the loop, so with record 0 starting the first polyline it ends at
                // 0 and the final layer comes from record 0.
                num--;

                // Sized from the vertex index of the last record, so the last record of each
                // polyline must carry its highest index; each coord is stored at the position
                // given by its vertex number.
                arrayCoord = new coord[acadEntP2d[m_acadEnt.nPuntiPoli2d - 1].nVertPoly + 1];

                PtMgd[] ptArray = new PtMgd[m_acadEnt.nPuntiPoli2d];

                i2 = m_acadEnt.nPuntiPoli2d - 1;
                for (; i2 >= 0; i2--)
                {
                    ptArray[i2].val_X = acadEntP2d[i2].val_1_X;
                    ptArray[i2].val_Y = acadEntP2d[i2].val_2_Y;
                    ptArray[i2].val_Z = acadEntP2d[i2].val_3_Z;
                }

                ret = TrasformaPtArrayOnGeoids(sistemaIn, sistemaOut, m_acadEnt.nPuntiPoli2d, ptArray);
                if (ret == 1)
                {
                    CoordinateCollection coordCollection = new CoordinateCollection();

                    // Trace for vertex indexes 0,1,2,0,1: records 4 and 3 are collected, record 3
                    // starts a polyline and [v4,v3] is emitted with its style. Then records 2, 1
                    // and 0 are collected and emitted after the loop as [v2,v1,v0].
                    for (i2 = m_acadEnt.nPuntiPoli2d - 1; i2 >= 0; i2--)
                    {
                        arrayCoord[acadEntP2d[i2].nVertPoly] = new coord(ptArray[i2].val_X.ToString(), ptArray[i2].val_Y.ToString(), ptArray[i2].val_Z.ToString());
                        coordCollection.Add(new Vector(ptArray[i2].val_Y, ptArray[i2].val_X, ptArray[i2].val_Z));

                        // Index 0 is left to the code after the loop, so the first polyline is
                        // always emitted there, even when record 0 does not start at vertex 0.
                        if (i2 > 0)
                        {
                            if (acadEntP2d[i2].nVertPoly == 0)
                            {
                                num--;
                                // Resized for the previous polyline in the walk, whose last record
                                // is at i2 - 1.
                                arrayCoord = new coord[acadEntP2d[i2 - 1].nVertPoly + 1];
                                int altitudeModeVal = (int)_altitudeModeVal;
                                int color = acadEntP2d[i2].color_transparency;
                                int colorRed = acadEntP2d[i2].color_red;
                                int colorGreen = acadEntP2d[i2].color_green;
                                int colorBlue = acadEntP2d[i2].color_blue;
                                String layer = acadEntP2d[i2].layer;

                                kml.AddPolyline(coordCollection, color, colorRed, colorGreen, colorBlue, layer, altitudeModeVal, KmlManager.POLYTYPE.POLY2D);
                                coordCollection = new CoordinateCollection();
                            }
                        }
                    }
                    int altitudeModeVal2 = (int)_altitudeModeVal;
                    // After the loop i2 is -1, so i2 + 1 reads record 0, the first record of the
                    // first polyline.
                    int color2 = acadEntP2d[i2 + 1].color_transparency;
                    int colorRed2 = acadEntP2d[i2 + 1].color_red;
                    int colorGreen2 = acadEntP2d[i2 + 1].color_green;
                    int colorBlue2 = acadEntP2d[i2 + 1].color_blue;
                    String layer2 = acadEntP2d[num].layer;

                    kml.AddPolyline(coordCollection, color2, colorRed2, colorGreen2, colorBlue2, layer2, altitudeModeVal2, KmlManager.POLYTYPE.POLY2D);

                }
            }

            return null;
        }

        /// <summary>
        /// Same reverse walk as getArrayOfPoly2d for lightweight polylines: one native conversion
        /// for all vertices, a polyline emitted at each record with nVertPoly 0, and the first
        /// polyline emitted after the loop with the style of record 0.
        /// </summary>
        public baseEntity[] getArrayOfPolyLw(ref int ret)
        {
            ret = 1;
            int i2 = 0;
            int num;

            num = numEntity(acadEntPLw);
            if (num > 0)
            {
                num--;

                PtMgd[] ptArray = new PtMgd[m_acadEnt.nPuntiPoliLw];

                i2 = m_acadEnt.nPuntiPoliLw - 1;
                for (; i2 >= 0; i2--)
                {
                    ptArray[i2].val_X = acadEntPLw[i2].val_1_X;
                    ptArray[i2].val_Y = acadEntPLw[i2].val_2_Y;
                    ptArray[i2].val_Z = acadEntPLw[i2].val_3_Z;
                }

                ret = TrasformaPtArrayOnGeoids(sistemaIn, sistemaOut, m_acadEnt.nPuntiPoliLw, ptArray);
                if (ret == 1)
                {
                    CoordinateCollection coordCollection = new CoordinateCollection();

                    for (i2 = m_acadEnt.nPuntiPoliLw - 1; i2 >= 0; i2--)
                    {
                        coordCollection.Add(new Vector(ptArray[i2].val_Y, ptArray[i2].val_X, ptArray[i2].val_Z));

                        if (i2 > 0)
                        {
                            if (acadEntPLw[i2].nVertPoly == 0)
                            {
                                num--;
                                int altitudeModeVal = (int)_altitudeModeVal;
                                int color = acadEntPLw[i2].color_transparency;
                                int colorRed = acadEntPLw[i2].color_red;
                                int colorGreen = acadEntPLw[i2].color_green;
                                int colorBlue = acadEntPLw[i2].color_blue;
                                String layer = acadEntPLw[i2].layer;

                                kml.AddPolyline(coordCollection, color, colorRed, colorGreen, colorBlue, layer, altitudeModeVal, KmlManager.POLYTYPE.LWPOLY);
                                coordCollection = new CoordinateCollection();
                            }
                        }
                    }

                    int altitudeModeVal2 = (int)_altitudeModeVal;
                    // i2 ends at -1, so this reads record 0; num has been lowered once per
                    // polyline emitted in the loop and reaches 0 when record 0 starts a polyline.
                    int color2 = acadEntPLw[i2 + 1].color_transparency;
                    int colorRed2 = acadEntPLw[i2 + 1].color_red;
                    int colorGreen2 = acadEntPLw[i2 + 1].color_green;
                    int colorBlue2 = acadEntPLw[i2 + 1].color_blue;
                    String layer2 = acadEntPLw[num].layer;

                    kml.AddPolyline(coordCollection, color2, colorRed2, colorGreen2, colorBlue2, layer2, altitudeModeVal2, KmlManager.POLYTYPE.LWPOLY);
                }
            }

            return null;
        }
        /// <summary>
        /// Same reverse walk as the other polyline kinds, for 3D polylines; the converted Z is kept
        /// in every vertex and the polylines are tagged POLY3D.
        /// </summary>
        public baseEntity[] getArrayOfPoly3d(ref int ret)
        {
            ret = 1;
            int i2 = 0;
            int num;

            num = numEntity(acadEntP3d);
            if (num > 0)
            {
                num--;

                PtMgd[] ptArray = new PtMgd[m_acadEnt.nPuntiPoli3d];

                i2 = m_acadEnt.nPuntiPoli3d - 1;
                for (; i2 >= 0; i2--)
                {
                    ptArray[i2].val_X = acadEntP3d[i2].val_1_X;
                    ptArray[i2].val_Y = acadEntP3d[i2].val_2_Y;
                    ptArray[i2].val_Z = acadEntP3d[i2].val_3_Z;
                }

                ret = TrasformaPtArrayOnGeoids(sistemaIn, sistemaOut, m_acadEnt.nPuntiPoli3d, ptArray);
                if (ret == 1)
                {
                    CoordinateCollection coordCollection = new CoordinateCollection();

                    for (i2 = m_acadEnt.nPuntiPoli3d - 1; i2 >= 0; i2--)
                    {
                        coordCollection.Add(new Vector(ptArray[i2].val_Y, ptArray[i2].val_X, ptArray[i2].val_Z));

                        if (i2 > 0)
                        {
                            if (acadEntP3d[i2].nVertPoly == 0)
                            {
                                num--;
                                int altitudeModeVal = (int)_altitudeModeVal;
                                int color = acadEntP3d[i2].color_transparency;
                                int colorRed = acadEntP3d[i2].color_red;
                                int colorGreen = acadEntP3d[i2].color_green;
                                int colorBlue = acadEntP3d[i2].color_blue;
                                String layer = acadEntP3d[i2].layer;

                                kml.AddPolyline(coordCollection, color, colorRed, colorGreen, colorBlue, layer, altitudeModeVal, KmlManager.POLYTYPE.POLY3D);
                                coordCollection = new CoordinateCollection();
                            }
                        }
                    }

                    int altitudeModeVal2 = (int)_altitudeModeVal;
                    // Style and layer of the first 3D polyline, read from record 0 once the loop
                    // has left i2 at -1.
                    int color2 = acadEntP3d[i2 + 1].color_transparency;
                    int colorRed2 = acadEntP3d[i2 + 1].color_red;
                    int colorGreen2 = acadEntP3d[i2 + 1].color_green;
                    int colorBlue2 = acadEntP3d[i2 + 1].color_blue;
                    String layer2 = acadEntP3d[num].layer;

                    kml.AddPolyline(coordCollection, color2, colorRed2, colorGreen2, colorBlue2, layer2, altitudeModeVal2, KmlManager.POLYTYPE.POLY3D);
                }
            }

            return null;
        }

        /// <summary>
        /// Counts the hatches and returns an array with one empty slot per hatch; ret is always 1.
        /// The hatch geometry reaches the KML through AddHatches in kmlGenerate, not through this
        /// array.
        /// </summary>
        public baseEntity[] getArrayOfHatch(ref int ret)
        {
            ret = 1;

            int num = numEntity(acadEntHatch);

            baseEntity[] entities = new polygonEntity[num];

            return entities;
        }

        /// <summary>
        /// Emits each 3D face as a polygon, using the same reverse walk as the polyline methods:
        /// one native conversion for all face records, then one polygon per group that starts at a
        /// record with nVertPoly 0, with its vertices in reverse order.
        /// </summary>
        public baseEntity[] getArrayOf3dFace(ref int ret)
        {
            ret = 1;
            int i2 = 0;
            int num;

            num = numEntity(acadEnt3dFace);
            if (num > 0)
            {
                // With records 0,1,2,3,0,1,2,3 (two faces) num goes from 2 to 1, the second face
                // is emitted when record 4 is reached and num drops to 0, and the first face is
                // emitted after the loop with the style of record 0.
                num--;

                PtMgd[] ptArray = new PtMgd[m_acadEnt.nPuntiFacce];

                i2 = m_acadEnt.nPuntiFacce - 1;
                for (; i2 >= 0; i2--)
                {
                    ptArray[i2].val_X = acadEnt3dFace[i2].val_1_X;
                    ptArray[i2].val_Y = acadEnt3dFace[i2].val_2_Y;
                    ptArray[i2].val_Z = acadEnt3dFace[i2].val_3_Z;
                }

                ret = TrasformaPtArrayOnGeoids(sistemaIn, sistemaOut, m_acadEnt.nPuntiFacce, ptArray);
                if (ret == 1)
                {
                    CoordinateCollection coordCollection = new CoordinateCollection();

                    for (i2 = m_acadEnt.nPuntiFacce - 1; i2 >= 0; i2--)
                    {
                        coordCollection.Add(new Vector(ptArray[i2].val_Y, ptArray[i2].val_X, ptArray[i2].val_Z));

                        if (i2 > 0)
                        {
                            if (acadEnt3dFace[i2].nVertPoly == 0)
                            {
                                num--;
                                int altitudeModeVal = (int)_altitudeModeVal;
                                int color = acadEnt3dFace[i2].color_transparency;
                                int colorRed = acadEnt3dFace[i2].color_red;
                                int colorGreen = acadEnt3dFace[i2].color_green;
                                int colorBlue = acadEnt3dFace[i2].color_blue;
                                String layer = acadEnt3dFace[i2].layer;

                                kml.AddPolygon(coordCollection, color, colorRed, colorGreen, colorBlue, layer, altitudeModeVal);
                                coordCollection = new CoordinateCollection();
                            }
                        }
                    }
                    int altitudeModeVal2 = (int)_altitudeModeVal;
                    // The loop leaves i2 at -1, so record 0 supplies the style of the first face.
                    int color2 = acadEnt3dFace[i2 + 1].color_transparency;
                    int colorRed2 = acadEnt3dFace[i2 + 1].color_red;
                    int colorGreen2 = acadEnt3dFace[i2 + 1].color_green;
                    int colorBlue2 = acadEnt3dFace[i2 + 1].color_blue;
                    String layer2 = acadEnt3dFace[num].layer;

                    kml.AddPolygon(coordCollection, color2, colorRed2, colorGreen2, colorBlue2, layer2, altitudeModeVal2);
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a single polygon entity that holds every 3D face vertex. pts_polygon_list
        /// receives the index of the first record of each face. If there are no faces or the
        /// conversion fails, the empty polygon built at the start is returned and isInMulty3dFace
        /// is left unchanged.
        /// </summary>
        public baseEntity getMulty3dFace(ref int ret)
        {
            AcadEntType acadEntTypeLocal = AcadEntType.acadEnt3dFace;
            ret = 1;
            int num;

            // propongo una entità vuota
            coord[] arrayCoord = new coord[0];
            baseEntity ent = new polygonEntity(arrayCoord);

            num = numEntity(acadEnt3dFace);

            // One slot per face, filled from the highest face index down so that the start indexes
            // end up in ascending order.
            int[] pts_polygon_list = new int[num];
            if (num > 0)
            {
                num--;

                arrayCoord = new coord[m_acadEnt.nPuntiFacce];
                PtMgd[] ptArray = new PtMgd[m_acadEnt.nPuntiFacce];

                for (int i2 = 0; i2 < m_acadEnt.nPuntiFacce; i2++)
                {
                    ptArray[i2].val_X = acadEnt3dFace[i2].val_1_X;
                    ptArray[i2].val_Y = acadEnt3dFace[i2].val_2_Y;
                    ptArray[i2].val_Z = acadEnt3dFace[i2].val_3_Z;
                }

                ret = TrasformaPtArrayOnGeoids(sistemaIn, sistemaOut, m_acadEnt.nPuntiFacce, ptArray);
                if (ret == 1)
                {
                    // Trace for records 0,1,2,3,0,1,2,3: num starts at 1, record 4 fills slot 1
                    // with 4, record 0 fills slot 0 with 0, giving [0,4].
                    for (int i2 = m_acadEnt.nPuntiFacce - 1; i2 >= 0; i2--)
                    {
                        arrayCoord[i2] = new coord(ptArray[i2].val_X.ToString(),
                                                  ptArray[i2].val_Y.ToString(),
                                                  ptArray[i2].val_Z.ToString());
                        if (acadEnt3dFace[i2].nVertPoly == 0)
                        {
                            pts_polygon_list[num] = i2;
                            num--;
                        }
                    }

                    ent = new polygonEntity(arrayCoord, pts_polygon_list);
                    // All faces share the color and layer of record 0. Bytes are ordered alpha,
                    // blue, green, red, as KML color values expect. The outline takes the record's
                    // transparency, while the fill alpha is fixed at 125.
                    ent.setLineColor(makeArrayOfColor(acadEnt3dFace[0].color_transparency, acadEnt3dFace[0].color_blue, acadEnt3dFace[0].color_green, acadEnt3dFace[0].color_red));
                    ent.setPolyColor(makeArrayOfColor(125, acadEnt3dFace[0].color_blue, acadEnt3dFace[0].color_green, acadEnt3dFace[0].color_red));
                    ent.setLayer(acadEnt3dFace[0].layer);
                    SetAltitudeMode(ent, acadEntTypeLocal);
                    isInMulty3dFace = 1;
                }
            }

            return ent;
        }


        /// <summary>
        /// Converts all single-line text insertion points in one native call and adds one text
        /// placemark per record, with its own color and layer. The final false argument marks it as
        /// plain text, as opposed to the multiline call below.
        /// </summary>
        public baseEntity[] getArrayOfText(ref int ret)
        {
            ret = 1;

            if (m_acadEnt.nPuntiText > 0)
            {
                PtMgd[] ptArray = new PtMgd[m_acadEnt.nPuntiText];
                for (int i2 = 0; i2 < m_acadEnt.nPuntiText; i2++)
                {
                    ptArray[i2].val_X = acadEntText[i2].val_1_X;
                    ptArray[i2].val_Y = acadEntText[i2].val_2_Y;
                    ptArray[i2].val_Z = acadEntText[i2].val_3_Z;
                }

                ret = TrasformaPtArrayOnGeoids(sistemaIn, sistemaOut, m_acadEnt.nPuntiText, ptArray);
                if (ret == 1)
                {
                    for (int z = 0; z < m_acadEnt.nPuntiText; z++)
                    {
                        int altitudeModeVal = (int)_altitudeModeVal;
                        int color = acadEntText[z].color_transparency;
                        int colorRed = acadEntText[z].color_red;
                        int colorGreen = acadEntText[z].color_green;
                        int colorBlue = acadEntText[z].color_blue;

                        kml.AddText(ptArray[z].val_X, ptArray[z].val_Y, ptArray[z].val_Z, acadEntText[z].desc,
                            color, colorRed, colorGreen, colorBlue, acadEntText[z].layer, altitudeModeVal, false);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Like getArrayOfText but for multiline text. Each \P paragraph code in the content is
        /// replaced by a space before the text is added, and the last argument is true.
        /// </summary>
        public baseEntity[] getArrayOfMText(ref int ret)
        {
            ret = 1;

            if (m_acadEnt.nPuntiMText > 0)
            {
                PtMgd[] ptArray = new PtMgd[m_acadEnt.nPuntiMText];
                for (int i2 = 0; i2 < m_acadEnt.nPuntiMText; i2++)
                {
                    ptArray[i2].val_X = acadEntMText[i2].val_1_X;
                    ptArray[i2].val_Y = acadEntMText[i2].val_2_Y;
                    ptArray[i2].val_Z = acadEntMText[i2].val_3_Z;
                }

                ret = TrasformaPtArrayOnGeoids(sistemaIn, sistemaOut, m_acadEnt.nPuntiMText, ptArray);
                if (ret == 1)
                {
                    for (int z = 0; z < m_acadEnt.nPuntiMText; z++)
                    {
                        int altitudeModeVal = (int)_altitudeModeVal;
                        int color = acadEntMText[z].color_transparency;
                        int colorRed = acadEntMText[z].color_red;
                        int colorGreen = acadEntMText[z].color_green;
                        int colorBlue = acadEntMText[z].color_blue;
                        string descr1 = acadEntMText[z].desc.Replace("\\P", " ");

                        kml.AddText(ptArray[z].val_X, ptArray[z].val_Y, ptArray[z].val_Z, descr1,
                            color, colorRed, colorGreen, colorBlue, acadEntMText[z].layer, altitudeModeVal, true);
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Converts all block insertion points in one native call and adds one block placemark per
        /// record, with its description and layer; no color is passed for blocks.
        /// </summary>
        public baseEntity[] getArrayOfBlockRef(ref int ret)
        {
            ret = 1;

            if (m_acadEnt.nPuntiBlockRef > 0)
            {
                PtMgd[] ptArray = new PtMgd[m_acadEnt.nPuntiBlockRef];
                for (int i2 = 0; i2 < m_acadEnt.nPuntiBlockRef; i2++)
                {
                    ptArray[i2].val_X = acadEntBlockRef[i2].val_1_X;
                    ptArray[i2].val_Y = acadEntBlockRef[i2].val_2_Y;
                    ptArray[i2].val_Z = acadEntBlockRef[i2].val_3_Z;
                }

                ret = TrasformaPtArrayOnGeoids(sistemaIn, sistemaOut, m_acadEnt.nPuntiBlockRef, ptArray);
                if (ret == 1)
                {
                    for (int z = 0; z < m_acadEnt.nPuntiBlockRef; z++)
                    {
                        int altitudeModeVal = (int)_altitudeModeVal;

                        kml.AddBlock(ptArray[z].val_X, ptArray[z].val_Y, ptArray[z].val_Z,
                            acadEntBlockRef[z].desc,
                            acadEntBlockRef[z].layer, altitudeModeVal);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Turns \P paragraph codes into &lt;br/&gt; and puts k_txtIdf in front. The loop stops
        /// before the last character, which is appended afterwards. "a\Pb" becomes
        /// "&lt;txt&gt;a&lt;br/&gt;b", and "ab\P" becomes "&lt;txt&gt;ab&lt;br/&gt;". A description
        /// of two characters or fewer skips the loop and returns an empty string.
        /// </summary>
        public string formatDesc(string desc)
        {
            string descrLoc = "";
            int i = 0;
            while (desc.Length > 2 && i < desc.Length - 1)
            {
                if (desc.Substring(i, 2) == "\\P")
                {
                    descrLoc += "<br/>";
                    i += 2;
                }
                else
                {
                    descrLoc = descrLoc + desc.Substring(i, 1);
                    i++;
                }
            }
            if (descrLoc.Length > 0)
                descrLoc = k_txtIdf + descrLoc + desc.Substring(i, desc.Length - i);
            return descrLoc;
        }

        /// <summary>
        /// Splits a block description at its \P codes into labelled parts: the text before the
        /// first code follows "Nome: ", the next part follows "Codice: ", and every later part
        /// follows "Note: ". "&lt;abr&gt;X\PY\PZ" becomes "&lt;abr&gt;Nome: X&lt;br/&gt;Codice:
        /// Y&lt;br/&gt;Note: Z". The marker is kept in front and its characters are skipped while
        /// parsing.
        /// </summary>
        public string formatBlockDesc(string desc)
        {
            string descrLoc;
            if (desc.StartsWith(k_blockrefIdf, StringComparison.Ordinal))
                descrLoc = k_blockrefIdf + "Nome: ";
            else
                descrLoc = "Nome: ";

            int i = descrLoc.StartsWith(k_blockrefIdf, StringComparison.Ordinal) ? k_blockrefIdf.Length : 0;
            int r = 0;
            while (desc.Length > 2 && i < desc.Length - 1)
            {
                if (desc.Substring(i, 2) == "\\P")
                {
                    descrLoc += "<br/>";
                    i += 2;
                    if (r == 0)
                    {
                        descrLoc += "Codice: ";
                        r++;
                    }
                    else
                    {
                        descrLoc += "Note: ";
                    }
                }
                else
                {
                    descrLoc = descrLoc + desc.Substring(i, 1);
                    i++;
                }
            }
            // The loop stops one character short of the end, so the last character, or all of a
            // too-short description after any marker, is appended here.
            return descrLoc + desc.Substring(i);
        }
        /// <summary>
        /// Packs a color into four bytes in alpha, blue, green, red order. Each value must lie
        /// between 0 and 255, because byte.Parse throws an OverflowException for anything outside
        /// that range.
        /// </summary>
        public byte[] makeArrayOfColor(int trasparency, int blu, int green, int red)
        {
            byte[] color = new byte[4];
            color[0] = byte.Parse(trasparency.ToString());
            color[1] = byte.Parse(blu.ToString());
            color[2] = byte.Parse(green.ToString());
            color[3] = byte.Parse(red.ToString());
            return color;
        }
    }
}
