namespace Quatania.PaletteNets
{
    /// <summary>
    /// Sezione utente di un ramo: base o diametro, altezza e spessore nell'unità della categoria.
    /// </summary>
    public class LinkSectionElement
    {
        public string Nome { get; set; } = "";
        public double D_B { get; set; }
        public double H { get; set; }
        public double Th { get; set; }
    }
}
