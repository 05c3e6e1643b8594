namespace Quatania.PaletteNets
{
    /// <summary>
    /// Tipo di linea del disegno, con nome e descrizione.
    /// </summary>
    public class LineType
    {
        public LineType(string nome, string descrizione)
        {
            this.nome = nome;
            this.descrizione = descrizione;
        }

        public string nome { get; }
        public string descrizione { get; }
    }
}
