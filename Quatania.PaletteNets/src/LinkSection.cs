using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Categoria di sezioni utente dei rami (un file XML del catalogo): materiale, unità di misura e sezioni.
    /// </summary>
    public class LinkSection
    {
        [XmlIgnore]
        public string Path { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Materiale { get; set; } = "";
        public string Udm { get; set; } = "[mm]";
        public List<LinkSectionElement> Sections { get; set; } = new List<LinkSectionElement>();
    }
}
