namespace Quatania.PaletteNets
{
    /// <summary>
    /// Impostazioni di un tipo di rete, salvate nel suo file XML.
    /// </summary>
    public class NetSettings
    {
        public string NodePrefix { get; set; } = "N";
        public string LinkPrefix { get; set; } = "R";
        public string DefaultBlocco { get; set; } = "";
        public string DefaultTipoLinea { get; set; } = "Continuous";
        public int TextAutoUpdate { get; set; } = 0;
        /// <summary>Valori delle etichette dei nodi e dei rami, codici separati da virgole (vedi CdNet.CampiNodo, CampiRamo).</summary>
        public string TextNodi { get; set; } = "Nome,Qt,Qf";
        public string TextRami { get; set; } = "Nome,D,i";
        /// <summary>Altezza dei testi [m].</summary>
        public double TextHeight { get; set; } = 0.5;
        public bool NET3D_ExtendLink { get; set; } = false;
        public double NET3D_CutDistOnFitting { get; set; } = 0.1;
    }
}
