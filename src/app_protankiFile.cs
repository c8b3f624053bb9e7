using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Polibsharp
{
    public class app_protankiFile
    {
        public System.Collections.Generic.Dictionary<string, string> m_lookup = new System.Collections.Generic.Dictionary<string, string>();

        public void ReadPoFile(string filename)
        {
            poFile poFile = new poFile();
            poFile.ReadPoFile(filename);
            this.ReadPoObject(poFile, true);
        }

        public void ReadPoObject(poFile po, bool skipHeader = true)
        {
            foreach (System.Collections.Generic.Dictionary<string, string> m_lookup in po.m_lookup)
            {
                string str = "";
                string str1 = "";
                string item = m_lookup["msgid"];
                if (item != null)
                {
                    str = item.Replace("\\\\", "<<>>SPT<<>>").Replace("\\t", "\t").Replace("\\\"", "\"").Replace("<<>>SPT<<>>", "\\");
                }
                else if (skipHeader)
                {
                    continue;
                }
                string msgstr = m_lookup["msgstr"];
                if (msgstr != null)
                {
                    str1 = msgstr.Replace("\\\\", "<<>>SPT<<>>").Replace("\\t", "\t").Replace("\\\"", "\"").Replace("<<>>SPT<<>>", "\\");
                }
                this.m_lookup.Add(str, str1);
            }
        }

        public void ReadYmlFile(string filename)
        {
            TextReader textReader = File.OpenText(filename);
            while (true)
            {
                string str = textReader.ReadLine();
                str = (str == null ? null : str.Trim());
                if (str == null)
                {
                    return;
                }
                if (str.Length == 0)
                {
                    continue;
                }
                int num = str.IndexOf(": ");
                string str1 = str.Substring(0, num);
                string str2 = str.Substring(num + 2);
                this.m_lookup.Add(str1, str2);
            }
        }

        public void SaveYmlFile(string filename)
        {
            StreamWriter streamWriter = new StreamWriter(filename);
            try
            {
                foreach (System.Collections.Generic.KeyValuePair<string, string> m_lookup in this.m_lookup)
                {
                    streamWriter.WriteLine(string.Concat(m_lookup.Key, ": ", m_lookup.Value));
                }
                streamWriter.Flush();
                streamWriter.Close();
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }
    }
}
