namespace Quatania.PaletteNets
{
    /// <summary>
    /// Impostazioni generali della palette, salvate in GeneralSettings.set nella cartella dei dati.
    /// </summary>
    public class GeneralSettings
    {
        /// <summary>Numero di decimali dei valori mostrati.</summary>
        public int NumDec { get; set; } = 2;
        /// <summary>Numero di segmenti in cui si divide un arco di polilinea.</summary>
        public int NumDivArchi { get; set; } = 8;
        /// <summary>1 = modifica rapida alla selezione di un elemento nel disegno.</summary>
        public int QuickEdit { get; set; } = 0;
        /// <summary>0 = si inserisce la quota di testa dei nodi, 1 = la quota di fondo.</summary>
        public int TipoQuota { get; set; } = 0;
    }
}
