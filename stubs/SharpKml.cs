// Stand-in for the SharpKml library, which the package registry does not serve: the KML object
// model that 003's KmlManager and Main build (document, folders, placemarks, styles, points,
// lines, polygons) and a Serializer that writes it as a KML 2.2 document with System.Xml.XmlWriter.
// Only the members those two files call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using SharpKml.Dom;

namespace SharpKml.Base
{
    /// <summary>A position; the constructor takes latitude first, KML writes longitude first.</summary>
    public class Vector
    {
        internal readonly double Latitude;
        internal readonly double Longitude;
        internal readonly double Altitude;

        public Vector(double latitude, double longitude, double altitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Altitude = altitude;
        }

        internal string ToKml()
        {
            return Serializer.Number(Longitude) + "," + Serializer.Number(Latitude) + "," + Serializer.Number(Altitude);
        }
    }

    /// <summary>A colour, given and written in KML's order: alpha, blue, green, red.</summary>
    public struct Color32
    {
        readonly byte alpha;
        readonly byte blue;
        readonly byte green;
        readonly byte red;

        public Color32(byte alpha, byte blue, byte green, byte red)
        {
            this.alpha = alpha;
            this.blue = blue;
            this.green = green;
            this.red = red;
        }

        internal string ToKml()
        {
            return alpha.ToString("x2") + blue.ToString("x2") + green.ToString("x2") + red.ToString("x2");
        }
    }

    public class Serializer
    {
        internal const string Namespace = "http://www.opengis.net/kml/2.2";

        /// <summary>Writes root inside a kml element as UTF-8; the stream stays open.</summary>
        public void Serialize(Element root, Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            settings.CloseOutput = false;
            using (XmlWriter w = XmlWriter.Create(stream, settings))
            {
                w.WriteStartDocument();
                w.WriteStartElement("kml", Namespace);
                root.Write(w);
                w.WriteEndElement();
                w.WriteEndDocument();
            }
        }

        // Invariant culture, fixed point, 10 decimals at most: 1e-10 degrees, well under 1e-6.
        internal static string Number(double value)
        {
            return value.ToString("0.##########", CultureInfo.InvariantCulture);
        }

        internal static void WriteAltitudeMode(XmlWriter w, AltitudeMode? mode)
        {
            if (mode == null)
                return;
            string text;
            switch (mode.Value)
            {
                case AltitudeMode.ClampToGround: text = "clampToGround"; break;
                case AltitudeMode.RelativeToGround: text = "relativeToGround"; break;
                case AltitudeMode.Absolute: text = "absolute"; break;
                default: throw new InvalidOperationException("Undefined AltitudeMode value " + (int)mode.Value + ".");
            }
            w.WriteElementString("altitudeMode", text);
        }
    }
}

namespace SharpKml.Dom
{
    using SharpKml.Base;

    public abstract class Element
    {
        internal abstract void Write(XmlWriter w);
    }

    public abstract class KmlObject : Element
    {
        public string Id { get; set; }

        internal void WriteStart(XmlWriter w, string tag)
        {
            w.WriteStartElement(tag);
            if (Id != null)
                w.WriteAttributeString("id", Id);
        }
    }

    public class Description
    {
        public string Text { get; set; }
    }

    public abstract class Feature : KmlObject
    {
        public string Name { get; set; }
        public Description Description { get; set; }
        public Uri StyleUrl { get; set; }

        internal abstract string Tag { get; }

        internal abstract void WriteContent(XmlWriter w);

        internal override void Write(XmlWriter w)
        {
            WriteStart(w, Tag);
            if (Name != null)
                w.WriteElementString("name", Name);
            if (Description != null && Description.Text != null)
                w.WriteElementString("description", Description.Text);
            if (StyleUrl != null)
                w.WriteElementString("styleUrl", StyleUrl.OriginalString);
            WriteContent(w);
            w.WriteEndElement();
        }
    }

    public abstract class Container : Feature
    {
        readonly List<Feature> features = new List<Feature>();

        public void AddFeature(Feature feature)
        {
            features.Add(feature);
        }

        internal override void WriteContent(XmlWriter w)
        {
            foreach (Feature f in features)
                f.Write(w);
        }
    }

    public class Document : Container
    {
        readonly List<StyleSelector> styles = new List<StyleSelector>();

        public void AddStyle(StyleSelector style)
        {
            styles.Add(style);
        }

        internal override string Tag { get { return "Document"; } }

        internal override void WriteContent(XmlWriter w)
        {
            // KML puts a feature's styles before the features it contains.
            foreach (StyleSelector s in styles)
                s.Write(w);
            base.WriteContent(w);
        }
    }

    public class Folder : Container
    {
        internal override string Tag { get { return "Folder"; } }
    }

    public class Placemark : Feature
    {
        public Geometry Geometry { get; set; }

        internal override string Tag { get { return "Placemark"; } }

        internal override void WriteContent(XmlWriter w)
        {
            if (Geometry != null)
                Geometry.Write(w);
        }
    }

    public abstract class StyleSelector : KmlObject
    {
    }

    public class Style : StyleSelector
    {
        public IconStyle Icon { get; set; }
        public LabelStyle Label { get; set; }
        public LineStyle Line { get; set; }
        public PolygonStyle Polygon { get; set; }

        internal override void Write(XmlWriter w)
        {
            WriteStart(w, "Style");
            // The order the KML 2.2 schema requires.
            if (Icon != null)
                Icon.Write(w);
            if (Label != null)
                Label.Write(w);
            if (Line != null)
                Line.Write(w);
            if (Polygon != null)
                Polygon.Write(w);
            w.WriteEndElement();
        }
    }

    public abstract class SubStyle : KmlObject
    {
    }

    public enum ColorMode
    {
        /// <summary>
        /// SharpKml's ColorMode also has Random, but here only Normal exists, and ColorStyle.Write
        /// emits normal whenever any value is set.
        /// </summary>
        Normal
    }

    public abstract class ColorStyle : SubStyle
    {
        public Color32? Color { get; set; }
        public ColorMode? ColorMode { get; set; }

        internal abstract string Tag { get; }

        internal virtual void WriteContent(XmlWriter w)
        {
        }

        internal override void Write(XmlWriter w)
        {
            WriteStart(w, Tag);
            if (Color != null)
                w.WriteElementString("color", Color.Value.ToKml());
            if (ColorMode != null)
                w.WriteElementString("colorMode", "normal");
            WriteContent(w);
            w.WriteEndElement();
        }
    }

    public class IconStyle : ColorStyle
    {
        public IconLink Icon { get; set; }
        public double? Scale { get; set; }

        internal override string Tag { get { return "IconStyle"; } }

        internal override void WriteContent(XmlWriter w)
        {
            if (Scale != null)
                w.WriteElementString("scale", Serializer.Number(Scale.Value));
            if (Icon != null)
            {
                // A link without an address writes an empty Icon: no icon is shown.
                w.WriteStartElement("Icon");
                if (Icon.Href != null)
                    w.WriteElementString("href", Icon.Href.OriginalString);
                w.WriteEndElement();
            }
        }

        public sealed class IconLink
        {
            internal readonly Uri Href;

            public IconLink(Uri href)
            {
                Href = href;
            }
        }
    }

    public class LineStyle : ColorStyle
    {
        internal override string Tag { get { return "LineStyle"; } }
    }

    public class PolygonStyle : ColorStyle
    {
        internal override string Tag { get { return "PolyStyle"; } }
    }

    public class LabelStyle : ColorStyle
    {
        internal override string Tag { get { return "LabelStyle"; } }
    }

    /// <summary>The values match KmlConverter.altitudeModeEnum, which KmlManager casts to this type.</summary>
    public enum AltitudeMode
    {
        ClampToGround = 0,
        RelativeToGround = 2,
        Absolute = 3
    }

    public abstract class Geometry : KmlObject
    {
    }

    public class Point : Geometry
    {
        public Vector Coordinate { get; set; }
        public AltitudeMode? AltitudeMode { get; set; }

        internal override void Write(XmlWriter w)
        {
            WriteStart(w, "Point");
            Serializer.WriteAltitudeMode(w, AltitudeMode);
            if (Coordinate != null)
                w.WriteElementString("coordinates", Coordinate.ToKml());
            w.WriteEndElement();
        }
    }

    public class LineString : Geometry
    {
        public CoordinateCollection Coordinates { get; set; }
        public AltitudeMode? AltitudeMode { get; set; }

        internal override void Write(XmlWriter w)
        {
            WriteStart(w, "LineString");
            Serializer.WriteAltitudeMode(w, AltitudeMode);
            if (Coordinates != null)
                Coordinates.Write(w);
            w.WriteEndElement();
        }
    }

    public class LinearRing : Geometry
    {
        public CoordinateCollection Coordinates { get; set; }

        internal override void Write(XmlWriter w)
        {
            WriteStart(w, "LinearRing");
            if (Coordinates != null)
                Coordinates.Write(w);
            w.WriteEndElement();
        }
    }

    public class Polygon : Geometry
    {
        readonly List<InnerBoundary> innerBoundaries = new List<InnerBoundary>();

        public AltitudeMode? AltitudeMode { get; set; }
        public OuterBoundary OuterBoundary { get; set; }

        public void AddInnerBoundary(InnerBoundary inner)
        {
            innerBoundaries.Add(inner);
        }

        internal override void Write(XmlWriter w)
        {
            WriteStart(w, "Polygon");
            Serializer.WriteAltitudeMode(w, AltitudeMode);
            if (OuterBoundary != null)
                OuterBoundary.Write(w);
            foreach (InnerBoundary inner in innerBoundaries)
                inner.Write(w);
            w.WriteEndElement();
        }
    }

    public class OuterBoundary : Element
    {
        public LinearRing LinearRing { get; set; }

        internal override void Write(XmlWriter w)
        {
            // A boundary without a ring is left out.
            if (LinearRing == null)
                return;
            w.WriteStartElement("outerBoundaryIs");
            LinearRing.Write(w);
            w.WriteEndElement();
        }
    }

    public class InnerBoundary : Element
    {
        public LinearRing LinearRing { get; set; }

        internal override void Write(XmlWriter w)
        {
            if (LinearRing == null)
                return;
            w.WriteStartElement("innerBoundaryIs");
            LinearRing.Write(w);
            w.WriteEndElement();
        }
    }

    public class CoordinateCollection : Element, IEnumerable<Vector>
    {
        readonly List<Vector> points = new List<Vector>();

        public CoordinateCollection()
        {
        }

        public CoordinateCollection(IEnumerable<Vector> points)
        {
            this.points.AddRange(points);
        }

        public void Add(Vector item)
        {
            points.Add(item);
        }

        public IEnumerator<Vector> GetEnumerator()
        {
            return points.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal override void Write(XmlWriter w)
        {
            StringBuilder text = new StringBuilder();
            foreach (Vector v in points)
            {
                if (text.Length > 0)
                    text.Append(' ');
                text.Append(v.ToKml());
            }
            w.WriteElementString("coordinates", text.ToString());
        }
    }
}
