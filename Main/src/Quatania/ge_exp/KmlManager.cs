/*
 * Builds one KML document in memory with SharpKml and writes it to a file. Init attaches nine
 * localized folders and two shared icon styles to the document. Each Add method turns one drawing
 * entity into a placemark in its folder, and CreateKml serializes the whole document. Lines,
 * polylines, faces, texts and hatches each get their own style, whose id comes from a per-type
 * counter, while points and blocks reuse the shared styles. AddHatches reads hatch boundaries back
 * from the CAD layer and projects every vertex through mainPtr.
 */
using System;
using System.IO;
using SharpKml.Base;
using SharpKml.Dom;
namespace Quatania.ge_exp
{
    public class KmlManager
    {
        /// <summary>
        /// Must be set before AddHatches finds a matching hatch, because AddSingleHatch calls
        /// TrasformaPunto on it for each boundary vertex; if it is left null, that call throws
        /// NullReferenceException.
        /// </summary>
        public Main mainPtr = null;
        const string pointSymbol = "http://maps.google.com/mapfiles/kml/shapes/placemark_circle.png";
        const string blockSymbol = "http://maps.google.com/mapfiles/kml/shapes/placemark_square.png";
        const string pointStyleId = "s_point";
        const string blockStyleId = "s_bloc";
        /// <summary>
        /// Picks Italian or English folder and placemark names; any value other than Italian gives
        /// English.
        /// </summary>
        Language lang = Language.Italian;
        Document doc = new Document();
        Style pointStyle = new Style();
        Style blockStyle = new Style();
        /// <summary>
        /// Each folder collects placemarks of one kind, and it reaches the output only after Init
        /// has added it to doc.
        /// </summary>
        Folder pointFolder = new Folder();
        Folder lineFolder = new Folder();
        Folder poly2dFolder = new Folder();
        Folder lwpolyFolder = new Folder();
        Folder poly3dFolder = new Folder();
        Folder faceFolder = new Folder();
        Folder textFolder = new Folder();
        Folder blockFolder = new Folder();
        Folder hatchFolder = new Folder();
        /// <summary>
        /// Per-type counters, pre-incremented before use so that the first style or placemark of
        /// each kind is numbered 1; this also keeps style ids unique within the document.
        /// </summary>
        int indexPoint = 0;
        int indexLine = 0;
        int indexPoly2d = 0;
        int indexPoly3d = 0;
        int indexLWPoly = 0;
        int index3dFace = 0;
        int indexText = 0;
        int indexHatch = 0;
        int indexBlock = 0;
        /// <summary>
        /// Selects the folder, counter and id prefixes that AddPolyline uses; any value other than
        /// LWPOLY or POLY2D is treated as POLY3D.
        /// </summary>
        public enum POLYTYPE { LWPOLY = 0, POLY2D = 1, POLY3D = 2 };
        /// <summary>
        /// Call once before adding content or calling CreateKml: it wires the folders and the two
        /// shared styles, referenced later as #s_point and #s_bloc, into doc, and the folders
        /// appear in the output in the order added here.
        /// </summary>
        public void Init(Language _lang)
        {
            lang = _lang;
            doc.Description = new Description() { Text = "Created by CIVIL Design\nQuatania Ingegneria s.r.l." };
            pointFolder.Name = (lang == Language.Italian ? "Punti" : "Points");
            lineFolder.Name = (lang == Language.Italian ? "Linee" : "Lines");
            lwpolyFolder.Name = (lang == Language.Italian ? "Polilinee LW" : "LW Polylines");
            poly2dFolder.Name = (lang == Language.Italian ? "Polilinee 2D" : "2D Polylines");
            poly3dFolder.Name = (lang == Language.Italian ? "Polilinee 3D" : "3D Polylines");
            faceFolder.Name = (lang == Language.Italian ? "DTM" : "3D Face");
            textFolder.Name = (lang == Language.Italian ? "Testi" : "Text");
            blockFolder.Name = (lang == Language.Italian ? "Blocchi" : "Blocks");
            hatchFolder.Name = (lang == Language.Italian ? "Retini" : "Hatches");
            doc.AddFeature(pointFolder);
            doc.AddFeature(lineFolder);
            doc.AddFeature(poly2dFolder);
            doc.AddFeature(poly3dFolder);
            doc.AddFeature(lwpolyFolder);
            doc.AddFeature(faceFolder);
            doc.AddFeature(textFolder);
            doc.AddFeature(blockFolder);
            doc.AddFeature(hatchFolder);
            pointStyle.Id = pointStyleId;
            pointStyle.Icon = new IconStyle();
            pointStyle.Icon.Icon = new IconStyle.IconLink(new System.Uri(pointSymbol));
            pointStyle.Icon.Scale = 1;
            doc.AddStyle(pointStyle);
            blockStyle.Id = blockStyleId;
            blockStyle.Icon = new IconStyle();
            blockStyle.Icon.Icon = new IconStyle.IconLink(new System.Uri(blockSymbol));
            doc.AddStyle(blockStyle);
            return;
        }
        public void AddPoint(double lon, double lat, double elev, string layer, int amode)
        {
            // An amode of 1 keeps this method's own default (Absolute here, ClampToGround in some
            // other methods); any other value is cast directly to SharpKml's AltitudeMode.
            AltitudeMode am = AltitudeMode.Absolute;
            if (amode != 1) am = (AltitudeMode)amode;
            Point pnt = new Point();
            // SharpKml's Vector takes latitude first, then longitude, then altitude, which is why
            // lat comes before lon.
            pnt.Coordinate = new SharpKml.Base.Vector(lat, lon, elev);
            pnt.AltitudeMode = am;
            Placemark pm = new Placemark();
            pm.Name = "";
            pm.Description = new Description();
            // The point placemark has an empty name; the running number goes in the description,
            // so the third call gives PNT_3.
            pm.Description.Text = "PNT_" + (++indexPoint).ToString();
            pm.Geometry = pnt;
            pm.StyleUrl = new System.Uri('#' + pointStyleId, UriKind.Relative);
            pointFolder.AddFeature(pm);
        }
        public void AddLine(PtMgd[] pts, Int32 alfa, Int32 red, Int32 green, Int32 blue, string layer, int amode)
        {
            AltitudeMode am = AltitudeMode.ClampToGround;
            if (amode != 1) am = (AltitudeMode)amode;
            LineString lns = new LineString();
            lns.Coordinates = new SharpKml.Dom.CoordinateCollection();
            for (int i = 0; i < pts.Length; i++)
                lns.Coordinates.Add(new SharpKml.Base.Vector(pts[i].val_Y, pts[i].val_X, pts[i].val_Z));
            lns.AltitudeMode = am;
            SharpKml.Dom.LineStyle col = new SharpKml.Dom.LineStyle();
            // Color32 takes alpha, blue, green, red, matching KML's aabbggrr order. Each int is
            // truncated to a byte, so a=255, r=255, g=0, b=0 gives opaque red, and in an unchecked
            // context 256 wraps to 0.
            col.Color = new SharpKml.Base.Color32((byte)alfa, (byte)blue, (byte)green, (byte)red);
            col.ColorMode = ColorMode.Normal;
            Placemark pm = new Placemark();
            pm.Geometry = lns;
            SharpKml.Dom.Style s = new SharpKml.Dom.Style();
            // Each line gets its own style because the colour differs per entity; pre-incrementing
            // makes the first style S_Line_1 and the first placemark LINE_1.
            s.Id = "S_Line_" + (++indexLine).ToString();
            s.Line = col;
            doc.AddStyle(s);
            pm.Name = "LINE_" + indexLine.ToString();
            pm.Description = new Description() { Text = "LINE_" + indexLine.ToString() + "\nLayer = " + layer };
            pm.StyleUrl = new System.Uri('#' + s.Id, UriKind.Relative);
            lineFolder.AddFeature(pm);
        }
        /// <summary>
        /// One body serves all three polyline kinds: the branch picks the default altitude mode,
        /// the id prefixes, a copy of the right counter and the folder, and the counter is written
        /// back at the end. For example, with indexPoly2d at 4, a POLY2D call creates style
        /// S_Poly2D_5 and placemark POLY2D_5 and leaves indexPoly2d at 5.
        /// </summary>
        public void AddPolyline(CoordinateCollection vx, Int32 a, Int32 r, Int32 g, Int32 b, string lay, int amode, POLYTYPE ptype)
        {
            AltitudeMode am = AltitudeMode.ClampToGround;
            string sname = "";
            string fname = "";
            int index = 0;
            Folder polyFolder = null;
            if (ptype == POLYTYPE.LWPOLY)
            {
                // LW and 3D polylines default to Absolute when amode is 1, while 2D polylines keep
                // ClampToGround.
                if (amode != 1) am = (AltitudeMode)amode; else am = AltitudeMode.Absolute;
                sname = "S_LWPoly_";
                fname = "LWPOLY_";
                index = indexLWPoly;
                polyFolder = lwpolyFolder;
            }
            else if (ptype == POLYTYPE.POLY2D)
            {
                if (amode != 1) am = (AltitudeMode)amode;
                sname = "S_Poly2D_";
                fname = "POLY2D_";
                index = indexPoly2d;
                polyFolder = poly2dFolder;
            }
            else
            {
                if (amode != 1) am = (AltitudeMode)amode; else am = AltitudeMode.Absolute;
                sname = "S_Poly3D_";
                fname = "POLY3D_";
                index = indexPoly3d;
                polyFolder = poly3dFolder;
            }
            LineString lns = new LineString();
            lns.Coordinates = new SharpKml.Dom.CoordinateCollection(vx);
            lns.AltitudeMode = am;
            SharpKml.Dom.LineStyle col = new SharpKml.Dom.LineStyle();
            col.Color = new SharpKml.Base.Color32((byte)a, (byte)b, (byte)g, (byte)r);
            col.ColorMode = ColorMode.Normal;
            Placemark pm = new Placemark();
            pm.Geometry = lns;
            SharpKml.Dom.Style s = new SharpKml.Dom.Style();
            s.Id = sname + (++index).ToString();
            s.Line = col;
            doc.AddStyle(s);
            pm.Name = fname + index.ToString();
            pm.Description = new Description() { Text = fname + index.ToString() + "\nLayer = " + lay };
            pm.StyleUrl = new System.Uri('#' + s.Id, UriKind.Relative);
            polyFolder.AddFeature(pm);
            // Writing the incremented local back is what advances the counter; without it, every
            // call of the same kind would reuse the same style id.
            if (ptype == POLYTYPE.LWPOLY)
                indexLWPoly = index;
            else if (ptype == POLYTYPE.POLY2D)
                indexPoly2d = index;
            else
                indexPoly3d = index;
        }
        /// <summary>
        /// Writes one 3D face as a polygon whose only ring is the outer boundary taken from vx. It
        /// goes into the face folder with its own fill style S_3dFace_n, and the counter is copied
        /// and written back as in AddPolyline.
        /// </summary>
        public void AddPolygon(CoordinateCollection vx, Int32 a, Int32 r, Int32 g, Int32 b, string lay, int amode)
        {
            AltitudeMode am = AltitudeMode.Absolute;
            if (amode != 1) am = (AltitudeMode)amode;
            Int32 index = index3dFace;
            string sname = "S_3dFace_";
            string fname = "3DFACE_";
            Polygon poly = new Polygon();
            poly.AltitudeMode = am;
            poly.OuterBoundary = new OuterBoundary();
            poly.OuterBoundary.LinearRing = new LinearRing();
            poly.OuterBoundary.LinearRing.Coordinates = new SharpKml.Dom.CoordinateCollection(vx);
            SharpKml.Dom.PolygonStyle col = new SharpKml.Dom.PolygonStyle();
            col.Color = new SharpKml.Base.Color32((byte)a, (byte)b, (byte)g, (byte)r);
            col.ColorMode = ColorMode.Normal;
            Placemark pm = new Placemark();
            pm.Geometry = poly;
            SharpKml.Dom.Style s = new SharpKml.Dom.Style();
            s.Id = sname + (++index).ToString();
            s.Polygon = col;
            doc.AddStyle(s);
            pm.Name = fname + index.ToString();
            pm.Description = new Description() { Text = fname + index.ToString() + "\nLayer = " + lay };
            pm.StyleUrl = new System.Uri('#' + s.Id, UriKind.Relative);
            faceFolder.AddFeature(pm);
            index3dFace = index;
        }
        /// <summary>
        /// Plain text becomes the placemark name, so it shows as the label, and the layer goes in
        /// the description. Multiline text instead gets a fixed localized name and an info icon,
        /// and its full content goes in the description. Both kinds get one style per call that
        /// carries the label colour.
        /// </summary>
        public void AddText(double lon, double lat, double elev, string text, int a, int r, int g, int b, string layer, int amode, bool isMtext)
        {
            AltitudeMode am = AltitudeMode.ClampToGround;
            if (amode != 1) am = (AltitudeMode)amode;
            Point pnt = new Point();
            pnt.Coordinate = new SharpKml.Base.Vector(lat, lon, elev);
            pnt.AltitudeMode = am;
            Style s = new Style();
            s.Label = new LabelStyle();
            s.Label.Color = new SharpKml.Base.Color32((byte)a, (byte)b, (byte)g, (byte)r);
            s.Label.ColorMode = ColorMode.Normal;
            s.Icon = new IconStyle();
            if (!isMtext)
            {
                s.Icon.Icon = new IconStyle.IconLink(null);
            }
            else
            {
                s.Icon.Icon = new IconStyle.IconLink(new System.Uri("http://maps.google.com/mapfiles/kml/shapes/info.png"));
            }
            s.Id = "S_Text_" + (++indexText).ToString();
            doc.AddStyle(s);
            Placemark pm = new Placemark();
            if(!isMtext)
            {
                pm.Name = text;
                pm.Description = new Description() { Text = "Layer = " + layer };
            }
            else
            {
                pm.Name = (lang == Language.Italian ? "Testo multilinea" : "Multiline text");
                pm.Description = new Description();
                pm.Description.Text = text + "\n\nLayer = " + layer;
            }
            pm.Geometry = pnt;
            pm.StyleUrl = new Uri('#' + s.Id, UriKind.Relative);
            textFolder.AddFeature(pm);
        }
        /// <summary>
        /// Splits text on the two-character sequence backslash-P and drops empty pieces. The first
        /// piece names the placemark and every piece is listed in the description. For example,
        /// P12\PA3\P\Pold gives the pieces P12, A3 and old, with the tags Name, Code and Notes; a
        /// fourth piece would be tagged Tag_3. text must not be null, because Split is called on
        /// it.
        /// </summary>
        public void AddBlock(double lon, double lat, double elev, string text, string layer, int amode)
        {
            AltitudeMode am = AltitudeMode.Absolute;
            if (amode != 1) am = (AltitudeMode)amode;
            string[] s = { "\\P" };
            string[] words = text.Split(s, StringSplitOptions.RemoveEmptyEntries);
            Point pnt = new Point();
            pnt.Coordinate = new SharpKml.Base.Vector(lat, lon, elev);
            pnt.AltitudeMode = am;
            Placemark pm = new Placemark();
            pm.Geometry = pnt;
            pm.StyleUrl = new System.Uri('#' + blockStyleId, UriKind.Relative);
            pm.Description = new Description();
            if (words.Length > 0)
            {
                pm.Name = words[0];
                for (int i = 0; i < words.Length; i++)
                {
                    string tag = "Tag_" + i.ToString();
                    if (i == 0) tag = (lang == Language.Italian ? "Nome" : "Name");
                    else if (i == 1) tag = (lang == Language.Italian ? "Codice" : "Code");
                    else if (i == 2) tag = (lang == Language.Italian ? "Note" : "Notes");
                    // Text starts out unset, and C# string concatenation treats null as empty, so
                    // the first line needs no special case.
                    pm.Description.Text += (tag + " = " + words[i] + "\n");
                }
            }
            blockFolder.AddFeature(pm);
            // Counted even when text yields no pieces and the placemark stays unnamed.
            indexBlock++;
        }
        /// <summary>
        /// Asks the CAD layer for entities with a filter pair of code 5020 and HATCH. For each
        /// returned hatch it compares the hatch's ASCII handle with every hatches[i].desc, and each
        /// match exports that hatch with the entry's colour and with val_3_Z as the elevation. A
        /// handle listed twice in hatches is exported twice, and entries that match no hatch are
        /// ignored.
        /// </summary>
        public void AddHatches(PuntoMgd[] hatches, int amode)
        {
            CADInterfaceMgd.IEntityUtilsMgd entUt = CADFactoryMgd.CADFactory.GetEntityUtils();
            CADInterfaceMgd.CADDatoArrayMgd retDato = new CADInterfaceMgd.CADDatoArrayMgd();
            CADInterfaceMgd.CADDatoArrayMgd prompt = new CADInterfaceMgd.CADDatoArrayMgd();
            prompt.Add(5020, "HATCH");
            int cc = entUt.SSGetEntity(retDato, "_X", null, null, prompt, 10000);
            foreach (CADInterfaceMgd.CADDatoArrayMgd.CADDato dt in retDato)
            {
                CADInterfaceMgd.IEntityIDMgd id = dt.GetEntityID();
                if (id.GetGraphicalType() == GraphicalTypeMgd.HATCH)
                {
                    string handle = "";
                    id.GetAsciiHandle(ref handle);
                    for(int i=0; i<hatches.Length;i++)
                    {
                        string h = hatches[i].desc;
                        if (handle == h)
                            AddSingleHatch(id, amode, hatches[i].color_transparency, hatches[i].color_red, hatches[i].color_green, hatches[i].color_blue, hatches[i].val_3_Z);
                    }
                }
            }
        }
        /// <summary>
        /// The document is named after the file name without its extension, so out/site.kml gives
        /// site. FileMode.Create replaces any existing file, and the using block closes the stream
        /// even if serialization throws.
        /// </summary>
        public void CreateKml(string path)
        {
            string fName = Path.GetFileNameWithoutExtension(path);
            doc.Name = fName;
            using (FileStream fstream = new FileStream(path, FileMode.Create))
            {
                Serializer serializer = new Serializer();
                serializer.Serialize(doc, fstream);
            }
            return;
        }
        /// <summary>
        /// Builds one polygon from the hatch's boundary loops. The placemark is added only if
        /// isInSite, as set by TrasformaPunto, is false after the last vertex transformed.
        /// </summary>
        void AddSingleHatch(CADInterfaceMgd.IEntityIDMgd id, int amode, int a, int r, int g, int b, double elev)
        {
            AltitudeMode am = AltitudeMode.Absolute;
            if (amode != 1) am = (AltitudeMode)amode;
            string sname = "S_Hatch_";
            string fname = "HATCH_";
            CADInterfaceMgd.IEntityUtilsMgd entUt = CADFactoryMgd.CADFactory.GetEntityUtils();
            CADInterfaceMgd.IGeneralUtilsMgd genUt = CADFactoryMgd.CADFactory.GetGeneralUtils();
            // A non-hatch id returns with nothing added and no counter advanced.
            if (id.GetGraphicalType() != GraphicalTypeMgd.HATCH)
                return;
            string layer = "";
            id.GetLayer(ref layer);
            //get the boundaries
            CADInterfaceMgd.CADDatoArrayMgd boundries = new CADInterfaceMgd.CADDatoArrayMgd();
            // The results fill boundries in request order. Below, element 0 supplies one integer
            // per loop and element 1 supplies one point list per loop, both indexed by loop i.
            boundries.Add(10210);
            boundries.Add(10);
            boundries.Add(12);
            boundries.Add(13);

            int error = id.GetDato(boundries);
            CADInterfaceMgd.CADDatoArrayMgd vxs = boundries[0].GetArray();
            CADInterfaceMgd.CADDatoArrayMgd vxsNew = boundries[1].GetArray();
            SharpKml.Dom.Polygon poly = new Polygon();
            poly.OuterBoundary = new OuterBoundary();
            poly.AltitudeMode = am;
            bool isInSite = false;
            {
                for (int i=0;i<vxs.GetCount();i++)
                {
                    // This integer decides the ring's role: 7 or less makes it the outer ring,
                    // with a later such loop replacing an earlier one; 22 adds it as a hole; any
                    // other value drops the loop.
                    int num = vxs[i].GetIntero();
                    LinearRing ln = new LinearRing();
                    ln.Coordinates = new CoordinateCollection();
                    // Without point lists the loop still runs; it prints a message for each loop
                    // and passes an empty ring on to the role check.
                    if (vxsNew != null)
                    {
                        CADInterfaceMgd.CADDatoArrayMgd ptList = vxsNew[i].GetArray();
                        for(int j=0;j<ptList.GetCount();j++)
                        {
                            GenericDatoMgd.Point3DMgd pnt = ptList[j].GetPunto();
                            // Unless the mode is ClampToGround, each vertex's z is replaced by
                            // elev, so the whole hatch sits at one height.
                            if (am != AltitudeMode.ClampToGround)
                                pnt.z = elev;
                            SharpKml.Base.Vector vc = mainPtr.TrasformaPunto(pnt.x, pnt.y, pnt.z, ref isInSite);
                            ln.Coordinates.Add(vc);
                            // TrasformaPunto sets isInSite by reference. Once it is true, the
                            // remaining vertices of this loop are skipped, and the flag's value
                            // after the last call decides whether anything is written.
                            if(isInSite)
                            {
                                break; 
                            }
                        }
                    }
                    else
                    {
                        CADFactoryMgd.CADFactory.GetGeneralUtils().Prompt("\nNo hatch boundry found.");
                    }
                    //add lnGE and holes
                    if (num <= 7)
                        poly.OuterBoundary.LinearRing = ln;
                    else if (num == 22)
                        poly.AddInnerBoundary(new InnerBoundary() { LinearRing = ln });
                }
                // When the flag is set, nothing is written and indexHatch is not advanced, so the
                // numbers of written hatches stay consecutive.
                if (!isInSite)
                {
                    Placemark pm = new Placemark();
                    pm.Geometry = poly;
                    SharpKml.Dom.PolygonStyle col = new SharpKml.Dom.PolygonStyle();
                    col.Color = new SharpKml.Base.Color32((byte)a, (byte)b, (byte)g, (byte)r);
                    col.ColorMode = ColorMode.Normal;
                    SharpKml.Dom.Style s = new SharpKml.Dom.Style();
                    s.Id = sname + (++indexHatch).ToString();
                    s.Polygon = col;
                    doc.AddStyle(s);
                    pm.Name = fname + indexHatch.ToString();
                    pm.Description = new Description() { Text = fname + indexHatch.ToString() + "\nLayer = " + layer };
                    pm.StyleUrl = new System.Uri('#' + s.Id, UriKind.Relative);
                    hatchFolder.AddFeature(pm);
                }
            }
        }
        /// <summary>
        /// Equals the number of placemarks added so far, because every add path advances exactly
        /// one counter for each placemark it writes.
        /// </summary>
        public int NumEnts() { return indexPoint + indexLine + indexPoly2d + indexLWPoly + indexPoly3d + index3dFace + indexText + indexBlock + indexHatch; }
    }
}
