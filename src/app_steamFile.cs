/*
 * Converts between gettext PO entries and a brace-structured text format of quoted "key" "value"
 * pairs, all held in records. ReadPoObject and ReadFile fill records and keep the first value for
 * a key, and SaveFile picks one of two writers from the file name. ReadFile counts the quote
 * characters on each line to tell single-line pairs, lines that open a multi-line value, and
 * continuation lines. The key, englishEntry and lastQuotes locals carry that state from line to
 * line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Polibsharp
{
    public class app_steamFile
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
                    value = msgstr.Replace("\\\\", "\\");
                }
                if (!this.records.ContainsKey(key))
                {
                    this.records.Add(key, value);
                }
            }
        }

        public void ReadFile(string filename)
        {
            // key is the last key read, and continuation lines are appended to its record.
            // englishEntry drops the continuation lines of an "[english]" value. lastQuotes is the
            // quote count of the last line that reached the store step, and an odd count means a
            // value was left open.
            string key = null;
            string value = null;
            int lastQuotes = 0;
            bool englishEntry = false;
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
                    if (line.Length == 0 || line == "}" || line.StartsWith("//"))
                    {
                        continue;
                    }
                    // Escaped quotes are hidden as <><> so that only real quotes are counted. The
                    // marker is turned back into \" when a value is stored.
                    line = line.Replace("\t", "").Replace("\\\"", "<><>");
                    List<int> quotes = line.AllIndexesOf("\"");
                    // Two quotes after an even count form a pair with an unquoted key, as in key
                    // "value". A lone quoted word such as "Tokens" gives an empty key and is
                    // skipped. After an odd count, the same line is handled as continuation text
                    // instead.
                    if (quotes.Count == 2 && lastQuotes % 2 == 0)
                    {
                        key = line.Substring(0, quotes[0]).Trim();
                        value = line.Substring(quotes[0] + 1, quotes[1] - quotes[0] - 1);
                        if (key == "")
                        {
                            continue;
                        }
                    }
                    else if (quotes.Count == 4)
                    {
                        key = line.Substring(quotes[0] + 1, quotes[1] - quotes[0] - 1);
                        value = line.Substring(quotes[2] + 1, quotes[3] - quotes[2] - 1);
                        // The "Language" line and "[english]" pairs are not stored.
                        if (key == "Language" || key.StartsWith("[english]"))
                        {
                            continue;
                        }
                    }
                    else if (quotes.Count != 3)
                    {
                        // Any count other than two, three or four is a continuation line of the
                        // open value. A single quote is the closing one and is removed, so "key"
                        // "a followed by b" stores a, a newline, then b.
                        if (key != null && key != "" && !englishEntry)
                        {
                            if (quotes.Count == 1)
                            {
                                line = line.Replace("\"", "");
                            }
                            this.records[key] = string.Concat(this.records[key], "\n", line);
                        }
                        continue;
                    }
                    else if (line.StartsWith("\"[english]"))
                    {
                        englishEntry = true;
                        continue;
                    }
                    else
                    {
                        // Any other three-quote line opens a multi-line value that runs from after
                        // the third quote to the end of the line.
                        key = line.Substring(quotes[0] + 1, quotes[1] - quotes[0] - 1);
                        value = line.Substring(quotes[2] + 1);
                        englishEntry = false;
                    }
                    if (!this.records.Keys.Contains(key))
                    {
                        this.records.Add(key, value.Replace("<><>", "\\\""));
                    }
                    lastQuotes = quotes.Count;
                }
                // Removes every "\n}" from the last stored value. With no records, Last throws and
                // the catch prints the message.
                this.records[this.records.Last().Key] = this.records.Last().Value.Replace("\n}", "");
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
            // The text before the last underscore picks the layout. For example, tenfoot_russian
            // gives the tenfoot writer, steamui_russian gives the layout without the outer "lang"
            // block, and other names get that outer block. A name with no underscore makes
            // Substring throw, and the caller receives the exception.
            string name = fileNameWithoutExtension.Substring(0, fileNameWithoutExtension.LastIndexOf('_'));
            if (name == "tenfoot")
            {
                this.SaveFile_Tenfoot(filename);
                return;
            }
            if (name == "steambootstrapper" || name == "steamclean" || name == "steamui_postlogon" || name == "steamui")
            {
                this.SaveFile_Internal(filename, language, false);
                return;
            }
            this.SaveFile_Internal(filename, language, true);
        }

        /// <summary>
        /// Values are written raw, so a value holding a newline spans several lines. ReadFile reads
        /// such a value back through its three-quote and continuation cases.
        /// </summary>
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
                foreach (KeyValuePair<string, string> record in this.records)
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

        /// <summary>
        /// Newlines are written as \n so that each pair stays on one tab-indented line. No Language
        /// line is written.
        /// </summary>
        private void SaveFile_Tenfoot(string filename)
        {
            try
            {
                StreamWriter streamWriter = new StreamWriter(filename);
                streamWriter.WriteLine("\"tenfoot\"");
                streamWriter.WriteLine("{");
                foreach (KeyValuePair<string, string> record in this.records)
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
