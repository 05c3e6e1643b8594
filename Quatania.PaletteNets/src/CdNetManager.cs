using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Tipi di rete, loro impostazioni e cataloghi (dalla cartella dei dati) e reti del disegno.
    /// Una rete è il layer LAYER_NET_PREFIX + nome, con nei dati estesi APP_NETWORKS nome e tipo.
    /// </summary>
    public class CdNetManager
    {
        public const string APP_NETWORKS = "CD_RETI_TECNOLOGICHE";
        public const string LAYER_NET_PREFIX = "RETE_";

        public Dictionary<string, NetSettings> NetworksSettings { get; } = new Dictionary<string, NetSettings>();
        public GeneralSettings Settings { get; }
        public List<CdNet> Reti { get; } = new List<CdNet>();
        /// <summary>Nome del tipo di rete e percorso della sua immagine ("" se non c'è).</summary>
        public Dictionary<string, string> NetTypes { get; } = new Dictionary<string, string>();
        public List<LineType> Linetypes { get; } = new List<LineType>();
        public Dictionary<string, List<Fitting>> NetFittings { get; } = new Dictionary<string, List<Fitting>>();
        public Dictionary<string, List<CdJunction>> NetJunctions { get; } = new Dictionary<string, List<CdJunction>>();
        public Dictionary<string, LinkSection> LinkSections { get; } = new Dictionary<string, LinkSection>();

        /// <summary>
        /// Ogni cartella della cartella dei dati è un tipo di rete: immagine &lt;tipo&gt;.png, impostazioni
        /// &lt;tipo&gt;.xml, catalogo dei nodi Nodi.xml e, se ci sono, i raccordi in Raccordi\&lt;categoria&gt;.
        /// </summary>
        public CdNetManager()
        {
            string main = GetMainFolder();
            string gs = main + "GeneralSettings.set";
            Settings = File.Exists(gs) ? ObjectSerializer.ReadXML<GeneralSettings>(gs) : new GeneralSettings();
            foreach (string dir in Directory.GetDirectories(main).OrderBy(d => d))
            {
                string tipo = Path.GetFileName(dir);
                if (tipo == "SezioniUtente")
                    continue;
                string img = Path.Combine(dir, tipo + ".png");
                NetTypes[tipo] = File.Exists(img) ? img : "";
                string set = GetNetworkSettingPath(tipo);
                NetworksSettings[tipo] = File.Exists(set) ? ObjectSerializer.ReadXML<NetSettings>(set) : new NetSettings();
                string nodi = Path.Combine(dir, "Nodi.xml");
                if (File.Exists(nodi))
                    NetJunctions[tipo] = ObjectSerializer.ReadXML<List<CdJunction>>(nodi);
                string racc = Path.Combine(dir, "Raccordi");
                if (Directory.Exists(racc))
                    NetFittings[tipo] = Directory.GetDirectories(racc).OrderBy(d => d).Select(d => new Fitting(d)).ToList();
            }
            string sez = main + "SezioniUtente";
            if (Directory.Exists(sez))
                foreach (string f in Directory.GetFiles(sez, "*.xml").OrderBy(f => f))
                {
                    LinkSection ls = ObjectSerializer.ReadXML<LinkSection>(f);
                    ls.Path = f;
                    LinkSections[ls.Nome] = ls;
                }
        }

        /// <summary>
        /// Cartella dei dati, accanto alla libreria, con il separatore finale.
        /// </summary>
        public string GetMainFolder()
        {
            return Path.Combine(Path.GetDirectoryName(typeof(CdNetManager).Assembly.Location), "Reti") + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Il nodo del catalogo del tipo di rete il cui blocco è il file "&lt;blocco&gt;.dwg", in
        /// maiuscole o minuscole (il primo che corrisponde); null se non c'è o il tipo non ha catalogo.
        /// </summary>
        public CdJunction GetCatalogueJunction(string netType, string blocco)
        {
            if (!NetJunctions.ContainsKey(netType))
                return null;
            return NetJunctions[netType].FirstOrDefault(t => t.Blocco.ToLower().EndsWith(blocco.ToLower() + ".dwg"));
        }

        public string GetNetworkSettingPath(string netType)
        {
            return Path.Combine(GetMainFolder(), netType, netType + ".xml");
        }

        /// <summary>
        /// Legge le reti dai layer del disegno e ne carica gli elementi.
        /// </summary>
        public void ReadNetworksFromDrawing()
        {
            Reti.Clear();
            foreach (CADDatoArrayMgd xd in NetLayers().Values)
            {
                CdNet net = new CdNet(xd[0].GetStringa(), xd[1].GetStringa());
                net.LoadFromDrawing();
                Reti.Add(net);
            }
        }

        /// <summary>
        /// Scrive le reti nei layer del disegno; i layer delle reti tolte perdono nome e tipo, quelli dei tipi non installati li tengono.
        /// </summary>
        public void SaveNetworksInDrawing()
        {
            ITableUtilsMgd tu = CADFactory.GetTableUtils();
            foreach (ITableRecordIDMgd rec in NetLayers().Keys)
                rec.SetXData(APP_NETWORKS, new CADDatoArrayMgd());
            foreach (CdNet net in Reti)
            {
                CADDatoArrayMgd xd = new CADDatoArrayMgd();
                xd.Add(1000, net.Nome);
                xd.Add(1000, net.Tipo);
                tu.CreateTableRecord(10051, net.Layer).SetXData(APP_NETWORKS, xd);
            }
        }

        /// <summary>
        /// I layer del disegno con il prefisso delle reti e, nei dati estesi, un tipo installato; con i loro dati estesi.
        /// </summary>
        private Dictionary<ITableRecordIDMgd, CADDatoArrayMgd> NetLayers()
        {
            ITableUtilsMgd tu = CADFactory.GetTableUtils();
            CADDatoArrayMgd layers = new CADDatoArrayMgd();
            tu.FindTableRecordsByNamePrefix(layers, 10051, LAYER_NET_PREFIX, null);
            Dictionary<ITableRecordIDMgd, CADDatoArrayMgd> recs = new Dictionary<ITableRecordIDMgd, CADDatoArrayMgd>();
            foreach (CADDatoArrayMgd.CADDato l in layers)
            {
                ITableRecordIDMgd rec;
                tu.FindTableRecord(out rec, 10051, l.GetStringa(), null);
                CADDatoArrayMgd xd = new CADDatoArrayMgd();
                rec.GetXData(APP_NETWORKS, xd);
                if (xd.GetCount() >= 2 && NetTypes.ContainsKey(xd[1].GetStringa()))
                    recs[rec] = xd;
            }
            return recs;
        }
    }
}
