using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Polibsharp
{
    public class app_mnbFile
    {
        public System.Collections.Generic.Dictionary<string, string> records = new System.Collections.Generic.Dictionary<string, string>();

        public virtual void ReadPoFile(string filename)
        {
            poFile pofile = new poFile();
            pofile.ReadPoFile(filename);
            this.ReadPoObject(pofile, true);
        }

        public void ReadPoObject(poFile pofile, bool skipHeader = true)
        {
            foreach (System.Collections.Generic.Dictionary<string, string> m_lookup in pofile.m_lookup)
            {
                string key = "";
                string str = "";
                string msgid = m_lookup["msgid"];
                if (msgid != null)
                {
                    key = msgid;
                }
                else if (skipHeader)
                {
                    continue;
                }
                string msgstr = m_lookup["msgstr"];
                if (msgstr != null)
                {
                    str = msgstr.Replace("\\\\", "\\");
                }
                if (!this.records.ContainsKey(key))
                {
                    this.records.Add(key, str);
                }
            }
        }

        public void ReadFile(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    for (TextReader textReader = File.OpenText(filename); ; )
                    {
                        string trim = textReader.ReadLine();
                        trim = trim == null ? null : trim.Trim();
                        if (trim == null)
                        {
                            break;
                        }
                        if (trim.Length == 0)
                        {
                            continue;
                        }
                        int indexOf = trim.IndexOf("|");
                        string str = trim.Substring(0, indexOf);
                        string str2 = trim.Substring(indexOf + 1);
                        if (!this.records.ContainsKey(str))
                        {
                            this.records.Add(str, str2);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
                Console.WriteLine(exception.StackTrace);
            }
        }

        public void SaveFile(string filename, string language = "english")
        {
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(filename)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(filename));
                }
                StreamWriter streamWriter = new StreamWriter(filename);
                foreach (System.Collections.Generic.KeyValuePair<string, string> record in this.records)
                {
                    streamWriter.WriteLine(string.Concat(record.Key, "|", record.Value));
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
