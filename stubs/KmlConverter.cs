// Stand-in for the maker's KmlConverter module, which cannot be had here: the entity model that
// 003's Main fills (coordinates, polygon entities with colour, layer and altitude mode). Only the
// members Main calls are here; they hold the data and do nothing else.
namespace KmlConverter
{
    /// <summary>
    /// The values of clampToGround, relativeToGround and absolute match SharpKml.Dom.AltitudeMode,
    /// which KmlManager casts them to; 1 is "per entity type", which KmlManager never casts.
    /// </summary>
    public enum altitudeModeEnum
    {
        clampToGround = 0,
        dependOnEntity = 1,
        relativeToGround = 2,
        absolute = 3
    }

    public class coord
    {
        internal readonly string x;
        internal readonly string y;
        internal readonly string z;

        public coord(string x, string y, string z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public abstract class baseEntity
    {
        internal altitudeModeEnum altitudeMode = altitudeModeEnum.clampToGround;
        internal byte[] lineColor;
        internal byte[] polyColor;
        internal string layer;

        public void setAltitudeMode(altitudeModeEnum mode)
        {
            altitudeMode = mode;
        }

        public void setLineColor(byte[] color)
        {
            lineColor = color;
        }

        public void setPolyColor(byte[] color)
        {
            polyColor = color;
        }

        public void setLayer(string layer)
        {
            this.layer = layer;
        }
    }

    public class polygonEntity : baseEntity
    {
        internal readonly coord[] coords;
        // Index in coords where each polygon starts; a single polygon starts at 0.
        internal readonly int[] polygonStartIndexes;

        public polygonEntity(coord[] coords)
            : this(coords, new int[] { 0 })
        {
        }

        public polygonEntity(coord[] coords, int[] polygonStartIndexes)
        {
            this.coords = coords;
            this.polygonStartIndexes = polygonStartIndexes;
        }
    }
}
