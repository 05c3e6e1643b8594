/*
 * Translates Italian interface strings to English using a table held in static fields and shared
 * by every instance. CreateDictionary reads the language choice and, only for English, loads the
 * embedded table. TrMsg then looks strings up by row position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Quatania.PaletteNets
{
    public class TranslationManager
    {
        private static LANGUAGE lingua = LANGUAGE.ITA;
        private static Dictionary<string, List<string>> dizionario = new Dictionary<string, List<string>>();
        public enum LANGUAGE { ITA, ENG }
        public  void CreateDictionary()
        {
            // Returns early only once a table is loaded. Under Italian nothing is loaded, so each
            // call rereads the language file.
            if (dizionario.Count > 0)
                return;
            SetLanguage();
            if (lingua == LANGUAGE.ITA)
                return;
            ReadDictionary();
        }
        private void SetLanguage()
        {
            lingua = LANGUAGE.ITA;
            // Only a first line that reads exactly ENG selects English; a missing file or any
            // other text keeps Italian.
            string path = Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath() + "Language.set";
            if(File.Exists(path))
            {
                StreamReader sr = new StreamReader(path);
                string lan = sr.ReadLine();
                if (lan == "ENG")
                    lingua = LANGUAGE.ENG;
                sr.Close();
            }
        }
        public static LANGUAGE GetLanguage()
        {
            return lingua;
        }
        private void ReadDictionary()
        {
            Assembly assembly;
            assembly = Assembly.GetExecutingAssembly();
            string ressourceName = "Quatania.PaletteNets.Dizionario.txt";
            StreamReader sr = new StreamReader(assembly.GetManifestResourceStream(ressourceName));
            if (sr != null)
            {
                string[] sep = { "#" };
                // The first line names the columns, separated by '#'. TrMsg needs columns named
                // ITA and ENG, and a repeated name makes Add throw.
                string[] lines = sr.ReadLine().Split(sep, StringSplitOptions.None);
                for (int i = 0; i < lines.Length; i++)
                {
                    dizionario.Add(lines[i], new List<string>());
                }
                while (!sr.EndOfStream)
                {
                    string[] line = sr.ReadLine().Split(sep, StringSplitOptions.None);
                    // Rows with another field count are skipped, which keeps row i aligned across
                    // all columns. A literal backslash-n becomes a newline.
                    if (line.Length == lines.Length)
                    {
                        for (int i = 0; i < line.Length; i++)
                        {
                            string val = line[i].Replace("\\n", "\n");
                            dizionario[lines[i]].Add(val);
                        }
                    }

                }
                sr.Close();
            }
        }
        public string TrMsg(string val)
        {
            if (val == null)
                return val;
            if (lingua == LANGUAGE.ITA)
                return val;
            if(lingua == LANGUAGE.ENG)
            {
                string res = val;
                if (dizionario.Keys.Contains("ITA") && dizionario.Keys.Contains("ENG"))
                {
                    List<string> ita = dizionario["ITA"];
                    List<string> eng = dizionario["ENG"];
                    // Finds the first ITA row that matches exactly, case included. A match in row
                    // 5 returns row 5 of ENG, and no match returns val unchanged.
                    int pos = ita.IndexOf(val); 
                    if (pos >= 0)
                    {
                        res = eng[pos];
                    } 
                }
                return res;
            }
            return val;
        }
    }     
}
