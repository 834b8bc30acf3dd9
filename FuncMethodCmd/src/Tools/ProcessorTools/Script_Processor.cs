/*
 * Loads every line of a text file into a dictionary keyed by line number and into a list of the
 * same lines, both read through properties.
 */
using System.Collections.Generic;


using System.IO;
using System.Linq;

namespace FuncMethodCmd.Tools.ProcessorTools
{
    public class Script_Processor
    {
        public Script_Processor(string CSV)
        {
            _Diclog.Clear();

            // Sharing mode ReadWrite allows reading a file that another process still holds open
            // for writing.
            Stream stream = File.Open(CSV, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            using (StreamReader sr = new StreamReader(stream))
            {
                string s = "";
                int c = 0;
                while ((s = sr.ReadLine()) != null)
                {
                    // Keys start at 1 because the counter is incremented before use: line one gets
                    // key 1.
                    _Diclog.Add(++c, s);
                }
            }

            _lslog = _Diclog.Values.ToList();
        }

        private Dictionary<int, string> _Diclog = new Dictionary<int, string>();
        private List<string> _lslog = new List<string>();

        public Dictionary<int, string> Report
        {
            get { return _Diclog; }
        }

        public List<string> lsReport
        {
            // The list is built from the dictionary's values once, in the constructor.
            get { return _lslog; }
        }
    }
}
