using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Categoria di raccordi di un tipo di rete: una cartella con i file degli elementi e l'immagine d'anteprima.
    /// </summary>
    public class Fitting
    {
        private readonly string categoria;

        public Fitting(string folder)
        {
            categoria = Path.GetFileName(folder);
            PathElements = Directory.GetFiles(folder, "*.dwg").OrderBy(f => f).ToList();
            PathImage = Directory.GetFiles(folder, "*.png").FirstOrDefault() ?? "";
        }

        public List<string> PathElements { get; }
        public string PathImage { get; }

        public string GetCategory()
        {
            return categoria;
        }

        public List<string> GetElementsNames()
        {
            return PathElements.Select(Path.GetFileNameWithoutExtension).ToList();
        }
    }
}
