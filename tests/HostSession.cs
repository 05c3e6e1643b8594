using System;
using System.IO;
using System.Linq;
using CadHost;

namespace Quatania.Tests
{
    /// <summary>Runs command lines in the host stand-in, as a user types them, on a drawing file of the test.</summary>
    public static class HostSession
    {
        public static string Dir(string prefix)
        {
            string dir = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Run(string drawing, params string[] lines)
        {
            StringWriter output = new StringWriter();
            Host.Out = output;
            Host.Open(drawing);
            Host.Run(new StringReader(string.Join("\n", lines) + "\n"));
            return output.ToString();
        }

        /// <summary>Closes the palettes and the drawings that a test left open.</summary>
        public static void End()
        {
            Host.Run(new StringReader("CLICK tsb_exit\n" + string.Concat(Enumerable.Repeat("CLOSE\n", 5))));
        }
    }
}
