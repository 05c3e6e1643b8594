// Stand-in for the maker's project manager (Quatania.ProjectManager): the product's folder, which
// is the host stand-in's own folder, initialised when the host starts.
using System;

namespace Quatania.ProjectManager
{
    public class CDProjectUtils
    {
        public string GetCDPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + System.IO.Path.DirectorySeparatorChar;
        }
    }

    public static class CDProjectManager
    {
        public static bool IsCDInizializzato()
        {
            return CadHost.Host.Started;
        }

        public static CDProjectUtils Utils()
        {
            return new CDProjectUtils();
        }
    }
}
