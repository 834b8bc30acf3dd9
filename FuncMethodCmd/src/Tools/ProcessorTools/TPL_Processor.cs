/*
 * Turns a TPL file into XML text by XOR-ing each character of every line with 19, then writes the
 * lines to tpl.tmp in the temp folder. DecodeTPL returns false if the file is missing or the
 * decoded second line is "<Label>". Clone returns a shallow copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FuncMethodCmd.Tools.ProcessorTools
{
    public class TPL_Processor : ICloneable
    {
        public bool DecodeTPL(string TPL_Path, out string XML_Path, out List<string> lsXmlBuff)
        {
            XML_Path = string.Empty;
            lsXmlBuff = new List<string>();

            if (!File.Exists(TPL_Path))
            {
                return false;
            }

            List<string> lsENCrypt = new List<string>();

            // The path comes from the temp environment variable, so every call overwrites the same
            // file.
            XML_Path = Environment.GetEnvironmentVariable("temp") + @"\tpl.tmp";
            StreamReader sr = new StreamReader(TPL_Path, Encoding.UTF8, true);
            {
                while (sr.Peek() > -1)
                {
                    lsENCrypt.Add(sr.ReadLine());
                }
            }
            sr.Close();

            int _cnt = 0;
            // DECRYPT TPL2XML FILE
            foreach (string line in lsENCrypt)
            {
                var x = new List<char>(line.ToCharArray());
                var chgx = (from keychar in x select (char)(keychar ^ (char)19)).ToArray();
                if (_cnt == 0)
                {
                    // Only the first line drops characters equal to 65518 after the XOR.
                    chgx = (from val in chgx where val != 65518 select val).ToArray();
                    _cnt++;
                }
                lsXmlBuff.Add(new string(chgx));
            }

            // Needs at least two lines. On this early return, lsXmlBuff and XML_Path are filled
            // but no file is written.
            if (lsXmlBuff[1] == "<Label>")
            {
                return false;
            }

            File.WriteAllLines(XML_Path, lsXmlBuff.ToArray());

            return true;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
