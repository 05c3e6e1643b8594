// Stand-in for the maker's palette framework (Quatania.CDPalette): a palette set over the CAD
// program's PaletteSet that passes on the host's document events to its palettes.
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Quatania.CDPalette
{
    public interface ICDPaletteSet
    {
        string PaletteName { get; }
        CDPaletteSet PaletteSet { get; set; }
        void Close();
    }

    public class CDPaletteSet : PaletteSet
    {
        public event DocumentCollectionEventHandler DwgBecameCurrent;
        public event DocumentDestroyedEventHandler DwgDestroyed;

        public CDPaletteSet(string name) : base(name)
        {
            AcadApp.DocumentManager.DocumentBecameCurrent += (s, e) => DwgBecameCurrent?.Invoke(s, e);
            AcadApp.DocumentManager.DocumentDestroyed += (s, e) => DwgDestroyed?.Invoke(s, e);
        }

        public DocumentCollection GetDwgManager()
        {
            return AcadApp.DocumentManager;
        }

        public void RemovePalette(string name)
        {
            Remove(name);
        }
    }
}
