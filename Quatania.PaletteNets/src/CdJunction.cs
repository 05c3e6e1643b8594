using System.Xml.Serialization;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Nodo di rete (pozzetto o raccordo), disegnato come blocco sul layer della rete.
    /// </summary>
    public class CdJunction
    {
        public enum JUNCTION_TYPE { MANHOLE = 0, FITTING = 1, WELL = MANHOLE }
        public enum JUNCTION_SHAPE { RECTANGLE = 0, CIRCLE = 1, QUAD = RECTANGLE, RECTANGOLARE = RECTANGLE, CIRCULAR = CIRCLE, CIRCOLARE = CIRCLE }

        public string Nome { get; set; } = "";
        public JUNCTION_TYPE Tipo { get; set; } = JUNCTION_TYPE.MANHOLE;
        public JUNCTION_SHAPE Shape { get; set; } = JUNCTION_SHAPE.RECTANGLE;
        /// <summary>Quota di testa [m].</summary>
        public double Qt { get; set; }
        /// <summary>Altezza [m].</summary>
        public double H { get; set; }
        /// <summary>Quota di fondo [m].</summary>
        public double Qf { get { return Qt - H; } }
        /// <summary>Nome del blocco; nel catalogo, il percorso del suo file .dwg.</summary>
        public string Blocco { get; set; } = "";
        public string Descrizione { get; set; } = "";
        public string FittingType { get; set; } = "";
        public string Material { get; set; } = "";
        /// <summary>Dimensione X interna, o diametro per i pozzetti circolari [m].</summary>
        public double DimX { get; set; }
        public double DimY { get; set; }
        /// <summary>Ingombro in pianta [m]: il diametro DimX per i nodi circolari (DimY non c'è), se no la dimensione maggiore.</summary>
        public double Ingombro { get { return Shape == JUNCTION_SHAPE.CIRCLE ? DimX : System.Math.Max(DimX, DimY); } }
        public double WallThick { get; set; }
        public double BaseThick { get; set; }
        /// <summary>Rotazione del blocco [rad].</summary>
        public double Rotazione { get; set; }
        /// <summary>Punto d'inserimento in pianta (z = 0).</summary>
        [XmlIgnore]
        public Point3DMgd Ins { get; set; } = new Point3DMgd(0, 0, 0);
        /// <summary>Il blocco nel disegno, null finché il nodo non è disegnato.</summary>
        [XmlIgnore]
        public IEntityIDMgd BlkID { get; set; }

        /// <summary>
        /// Copia dal nodo di catalogo blocco, tipo, forma, dimensioni, materiale e descrizione. Del blocco
        /// si tiene il nome (il file senza cartella e senza estensione), come nelle liste delle form.
        /// </summary>
        public void CopyProperties(CdJunction source)
        {
            Blocco = System.IO.Path.GetFileNameWithoutExtension(source.Blocco);
            Tipo = source.Tipo;
            Shape = source.Shape;
            DimX = source.DimX;
            DimY = source.DimY;
            WallThick = source.WallThick;
            BaseThick = source.BaseThick;
            Material = source.Material;
            Descrizione = source.Descrizione;
        }

        /// <summary>
        /// Centra la vista sul nodo.
        /// </summary>
        public void Zoom()
        {
            double d = System.Math.Max(Ingombro, 1) * 5;
            CADFactory.GetGeneralUtils().Zoom(new Point3DMgd(Ins.x - d, Ins.y - d, 0), new Point3DMgd(Ins.x + d, Ins.y + d, 0));
        }
    }
}
