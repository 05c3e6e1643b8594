using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Ramo di rete (tubazione o cavidotto) tra due nodi, disegnato come polilinea 2D sul layer della rete.
    /// </summary>
    public class CdLink
    {
        public enum LINK_TYPE { PIPE = 0, INFRASTRUCTURE = 1, CARRIER = INFRASTRUCTURE }

        public string Nome { get; set; } = "";
        public LINK_TYPE LinkType { get; set; } = LINK_TYPE.PIPE;
        public string Equipment { get; set; } = "";
        public string Material { get; set; } = "";
        /// <summary>"percorso categoria|nome sezione", o "" senza sezione utente.</summary>
        public string SezioneUtente { get; set; } = "";
        /// <summary>Altezza della sezione [m]; 0 per le sezioni circolari.</summary>
        public double Altezza { get; set; }
        /// <summary>Diametro, o base per le sezioni non circolari [m].</summary>
        public double Diameter { get; set; }
        public double Thickness { get; set; }
        /// <summary>Distanza dal fondo del nodo iniziale [m].</summary>
        public double OffsetIN { get; set; }
        /// <summary>Distanza dal fondo del nodo finale [m].</summary>
        public double OffsetOUT { get; set; }
        public int NumParallelPipes { get; set; } = 1;
        public string TipoLinea { get; set; } = "";
        /// <summary>Nome del nodo iniziale.</summary>
        public string J_in { get; set; } = "";
        /// <summary>Nome del nodo finale.</summary>
        public string J_out { get; set; } = "";
        /// <summary>Vertici in pianta, dal nodo iniziale al finale.</summary>
        [XmlIgnore]
        public List<Point3DMgd> Vertici { get; } = new List<Point3DMgd>();
        /// <summary>La polilinea nel disegno, null finché il ramo non è disegnato.</summary>
        [XmlIgnore]
        public IEntityIDMgd PolyID { get; set; }

        /// <summary>
        /// Lunghezza in pianta lungo i vertici.
        /// </summary>
        public double Lung2D()
        {
            double l = 0;
            for (int i = 1; i < Vertici.Count; i++)
                l += MathUtils.GetDistance(Vertici[i - 1], Vertici[i], false);
            return l;
        }

        /// <summary>
        /// Lunghezza 3D tra le quote degli estremi (fondo del nodo più l'offset del ramo);
        /// dislivello = quota iniziale - quota finale, pendenza = dislivello / lunghezza 2D.
        /// </summary>
        public double Lung3D(CdJunction jIn, CdJunction jOut, out double dislivello, out double pendenza)
        {
            double l2 = Lung2D();
            dislivello = 0;
            pendenza = 0;
            if (jIn == null || jOut == null)
                return l2;
            dislivello = (jIn.Qf + OffsetIN) - (jOut.Qf + OffsetOUT);
            if (l2 > 0)
                pendenza = dislivello / l2;
            return Math.Sqrt(l2 * l2 + dislivello * dislivello);
        }

        /// <summary>
        /// Nome della sezione utente: "categoria - sezione".
        /// </summary>
        public string DescrizioneSezUtente()
        {
            string[] s = SezioneUtente.Split('|');
            if (s.Length != 2)
                return "";
            string cat = Path.GetFileNameWithoutExtension(s[0]);
            if (File.Exists(s[0]))
                cat = ObjectSerializer.ReadXML<LinkSection>(s[0]).Nome;
            return cat + " - " + s[1];
        }

        /// <summary>
        /// Centra la vista sul ramo.
        /// </summary>
        public void Zoom()
        {
            if (Vertici.Count == 0)
                return;
            CADFactory.GetGeneralUtils().Zoom(new Point3DMgd(Vertici.Min(p => p.x), Vertici.Min(p => p.y), 0),
                new Point3DMgd(Vertici.Max(p => p.x), Vertici.Max(p => p.y), 0));
        }

        /// <summary>
        /// Cancella la polilinea del ramo dal disegno.
        /// </summary>
        public void Erase()
        {
            if (PolyID != null)
                PolyID.Erase();
            PolyID = null;
        }
    }
}
