/*
 * Moves translation pairs between PO entries and a JSON-like file that holds one "key": "value"
 * pair per line inside a "locale" object. ReadXcFile finds the separator on each line, turns \n
 * and \" escapes into real characters, and stores the pair. SaveXcFile escapes those characters
 * again and puts commas between the pairs. Both readers use records.Add, so a repeated key throws;
 * in ReadXcFile this ends the read through its catch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Polibsharp
{
    public class app_xvmFile
    {
        public Dictionary<string, string> records = new Dictionary<string, string>();

        public virtual void ReadPoFile(string filename)
        {
            poFile pofile = new poFile();
            pofile.ReadPoFile(filename);
            this.ReadPoObject(pofile, true);
        }

        public void ReadPoObject(poFile pofile, bool skipHeader = true)
        {
            foreach (Dictionary<string, string> item in pofile.m_lookup)
            {
                string key = "";
                string value = "";
                string msgid = item["msgid"];
                if (msgid != null)
                {
                    key = msgid;
                }
                else if (skipHeader)
                {
                    continue;
                }
                string msgstr = item["msgstr"];
                if (msgstr != null)
                {
                    // The msgstr is copied unchanged, with no escape handling.
                    value = msgstr;
                }
                this.records.Add(key, value);
            }
        }

        public void ReadXcFile(string filename)
        {
            try
            {
                for (TextReader textReader = File.OpenText(filename); ; )
                {
                    string line = textReader.ReadLine();
                    line = (line == null ? null : line.Trim());
                    if (line == null)
                    {
                        break;
                    }
                    if (line.Length == 0)
                    {
                        continue;
                    }
                    // Leading slashes are stripped, so pairs on lines commented out with // are
                    // read too. Lines without the separator, such as braces and the header
                    // comment, are ignored.
                    line = line.TrimStart(new char[] { '/' });
                    int separator = line.IndexOf("\": \"");
                    if (separator > -1)
                    {
                        // The length separator - 1, counted from index 1, fits when the line opens
                        // with its quote. For "hello": "Hi", the separator is at 6, the key is
                        // Substring(1, 5) = hello, and the value starts at 10.
                        string key = line.Substring(line.IndexOf('"') + 1, separator - 1);
                        string value = line.Substring(separator + 4);
                        // The closing quote and any trailing comma are cut off, so Hi", becomes
                        // Hi.
                        if (value.EndsWith("\","))
                        {
                            value = value.Substring(0, value.LastIndexOf("\","));
                        }
                        else if (value.EndsWith("\""))
                        {
                            value = value.Substring(0, value.LastIndexOf('"'));
                        }
                        value = value.Replace("\\n", "\n").Replace("\\\"", "\"");
                        this.records.Add(key, value);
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
                KeyValuePair<string, string> last = this.records.Last();
                foreach (KeyValuePair<string, string> record in this.records)
                {
                    string separator = ",";
                    // KeyValuePair compares both key and value, and keys are unique, so only the
                    // final pair matches and gets no trailing comma.
                    if (record.Equals(last))
                    {
                        separator = "";
                    }
                    // Quotes that are already escaped are unescaped first, so the next replace
                    // escapes every quote exactly once: a "b" \"c\" becomes a \"b\" \"c\".
                    streamWriter.WriteLine(string.Concat(new string[] { "    \"", record.Key.Replace("\n", "\\n"), "\": \"", record.Value.Replace("\n", "\\n").Replace("\\\"", "\"").Replace("\"", "\\\""), "\"", separator }));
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
