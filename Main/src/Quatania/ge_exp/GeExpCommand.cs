using Autodesk.AutoCAD.Runtime;

namespace Quatania.ge_exp
{
    /// <summary>
    /// Comando che avvia l'esportazione verso Google Earth.
    /// </summary>
    public class GeExpCommand
    {
        [CommandMethod("GE_EXP")]
        public static void GeExp()
        {
            Main.Start();
        }
    }
}
