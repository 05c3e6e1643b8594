// Stand-in for the maker's materials library (Quatania.CDBIM_Materials): reads the materials file
// Materiali.txt (one "categoria#nome" a line) of the scenario folder it is given.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Quatania.CDBIM_Materials
{
    public class CDMaterial
    {
        public string Category { get; internal set; }
        public string Name { get; internal set; }
    }

    public class CDMaterialManager
    {
        private readonly string folder;

        public CDMaterialManager(string scenarioFolder)
        {
            folder = scenarioFolder;
        }

        public List<CDMaterial> Materials { get; } = new List<CDMaterial>();

        public void LoadMaterials()
        {
            Materials.Clear();
            Materials.AddRange(File.ReadAllLines(Path.Combine(folder, "Materiali.txt")).Select(l => l.Split('#'))
                .Where(f => f.Length == 2).Select(f => new CDMaterial { Category = f[0], Name = f[1] }));
        }

        public string GetCDRetiTecnologicheCategory()
        {
            return "Reti tecnologiche";
        }
    }
}
