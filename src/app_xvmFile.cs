using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Polibsharp
{
    public class app_xvmFile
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
                    str = msgstr;
                }
                this.records.Add(key, str);
            }
        }

        public void ReadXcFile(string filename)
        {
            try
            {
                for (TextReader textReader = File.OpenText(filename); ; )
                {
                    string trim = textReader.ReadLine();
                    trim = (trim == null ? null : trim.Trim());
                    if (trim == null)
                    {
                        break;
                    }
                    if (trim.Length == 0)
                    {
                        continue;
                    }
                    trim = trim.TrimStart(new char[] { '/' });
                    int num = trim.IndexOf("\": \"");
                    if (num > -1)
                    {
                        string str = trim.Substring(trim.IndexOf('"') + 1, num - 1);
                        string str1 = trim.Substring(num + 4);
                        if (str1.EndsWith("\","))
                        {
                            str1 = str1.Substring(0, str1.LastIndexOf("\","));
                        }
                        else if (str1.EndsWith("\""))
                        {
                            str1 = str1.Substring(0, str1.LastIndexOf('"'));
                        }
                        str1 = str1.Replace("\\n", "\n").Replace("\\\"", "\"");
                        this.records.Add(str, str1);
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        public void SaveXcFile(string filename)
        {
            try
            {
                StreamWriter streamWriter = new StreamWriter(filename);
                streamWriter.WriteLine("/**\n * XVM translation file.\n */\n{\n  \"locale\": {");
                System.Collections.Generic.KeyValuePair<string, string> keyValuePair = this.records.Last<System.Collections.Generic.KeyValuePair<string, string>>();
                foreach (System.Collections.Generic.KeyValuePair<string, string> record in this.records)
                {
                    string str = ",";
                    if (record.Equals(keyValuePair))
                    {
                        str = "";
                    }
                    streamWriter.WriteLine(string.Concat(new string[] { "    \"", record.Key.Replace("\n", "\\n"), "\": \"", record.Value.Replace("\n", "\\n").Replace("\\\"", "\"").Replace("\"", "\\\""), "\"", str }));
                }
                streamWriter.WriteLine("  }\n}");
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
