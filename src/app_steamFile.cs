using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Polibsharp
{
    public class app_steamFile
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
            string str = null;
            string str1 = null;
            int count = 0;
            bool flag = false;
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
                    if (trim.Length == 0 || trim == "}" || trim.StartsWith("//"))
                    {
                        continue;
                    }
                    trim = trim.Replace("\t", "").Replace("\\\"", "<><>");
                    System.Collections.Generic.List<int> list = trim.AllIndexesOf("\"");
                    if (list.Count == 2 && count % 2 == 0)
                    {
                        str = trim.Substring(0, list[0]).Trim();
                        str1 = trim.Substring(list[0] + 1, list[1] - list[0] - 1);
                        if (str == "")
                        {
                            continue;
                        }
                    }
                    else if (list.Count == 4)
                    {
                        str = trim.Substring(list[0] + 1, list[1] - list[0] - 1);
                        str1 = trim.Substring(list[2] + 1, list[3] - list[2] - 1);
                        if (str == "Language" || str.StartsWith("[english]"))
                        {
                            continue;
                        }
                    }
                    else if (list.Count != 3)
                    {
                        if (str != null && str != "" && !flag)
                        {
                            if (list.Count == 1)
                            {
                                trim = trim.Replace("\"", "");
                            }
                            this.records[str] = string.Concat(this.records[str], "\n", trim);
                        }
                        continue;
                    }
                    else if (trim.StartsWith("\"[english]"))
                    {
                        flag = true;
                        continue;
                    }
                    else
                    {
                        str = trim.Substring(list[0] + 1, list[1] - list[0] - 1);
                        str1 = trim.Substring(list[2] + 1);
                        flag = false;
                    }
                    if (!this.records.Keys.Contains<string>(str))
                    {
                        this.records.Add(str, str1.Replace("<><>", "\\\""));
                    }
                    count = list.Count;
                }
                this.records[this.records.Last<System.Collections.Generic.KeyValuePair<string, string>>().Key] = this.records.Last<System.Collections.Generic.KeyValuePair<string, string>>().Value.Replace("\n}", "");
            }
            catch (Exception exception)
            {
                Console.WriteLine(string.Concat("steamFile.ReadSteamFile(): ", exception.Message));
            }
        }

        public void SaveFile(string filename, string language = "english")
        {
            if (!Directory.Exists(Path.GetDirectoryName(filename)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filename));
            }
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(filename);
            string str = fileNameWithoutExtension.Substring(0, fileNameWithoutExtension.LastIndexOf('_'));
            string str1 = str;
            if (str1 == "tenfoot")
            {
                this.SaveFile_Tenfoot(filename);
                return;
            }
            if (str1 == "steambootstrapper" || str1 == "steamclean" || str1 == "steamui_postlogon" || str1 == "steamui")
            {
                this.SaveFile_Internal(filename, language, false);
                return;
            }
            this.SaveFile_Internal(filename, language, true);
        }

        private void SaveFile_Internal(string filename, string language = "russian", bool addAdditionalLevel = false)
        {
            try
            {
                StreamWriter streamWriter = new StreamWriter(filename);
                if (addAdditionalLevel)
                {
                    streamWriter.WriteLine("\"lang\"");
                    streamWriter.WriteLine("{");
                }
                streamWriter.WriteLine(string.Concat("\"Language\"\t\"", language, "\""));
                streamWriter.WriteLine("\"Tokens\"");
                streamWriter.WriteLine("{");
                foreach (System.Collections.Generic.KeyValuePair<string, string> record in this.records)
                {
                    streamWriter.WriteLine(string.Concat(new string[] { "\"", record.Key, "\"\t\"", record.Value, "\"" }));
                }
                streamWriter.WriteLine("}");
                if (addAdditionalLevel)
                {
                    streamWriter.WriteLine("}");
                }
                streamWriter.Flush();
                streamWriter.Close();
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        private void SaveFile_Tenfoot(string filename)
        {
            try
            {
                StreamWriter streamWriter = new StreamWriter(filename);
                streamWriter.WriteLine("\"tenfoot\"");
                streamWriter.WriteLine("{");
                foreach (System.Collections.Generic.KeyValuePair<string, string> record in this.records)
                {
                    streamWriter.WriteLine(string.Concat(new string[] { "\t\"", record.Key.Replace("\n", "\\n"), "\"\t\"", record.Value.Replace("\n", "\\n"), "\"" }));
                }
                streamWriter.WriteLine("}");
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
