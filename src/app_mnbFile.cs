/*
 * Holds translation strings in a key-to-value dictionary. The dictionary is filled from a gettext
 * PO file or from a plain text file of key|value lines, and it is written back in that same
 * key|value form. PO input is parsed by poFile and copied here by ReadPoObject, and text input is
 * parsed by ReadFile. Both readers keep the first value seen for a key, so loading several sources
 * in turn never replaces an entry that is already there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Polibsharp
{
    public class app_mnbFile
    {
        public Dictionary<string, string> records = new Dictionary<string, string>();

        public virtual void ReadPoFile(string filename)
        {
            poFile pofile = new poFile();
            pofile.ReadPoFile(filename);
            this.ReadPoObject(pofile, true);
        }

        /// <summary>
        /// Every poFile entry must carry both a "msgid" and a "msgstr" key, or the dictionary
        /// indexer throws. When skipHeader is true, an entry with a null msgid is skipped;
        /// otherwise it is stored under the empty key.
        /// </summary>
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
                    // Doubled backslashes collapse to one, so a msgstr of a\\b is stored as a\b.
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
            try
            {
                if (File.Exists(filename))
                {
                    for (TextReader textReader = File.OpenText(filename); ; )
                    {
                        string line = textReader.ReadLine();
                        // Whole lines are trimmed, so spaces at either end of a key or value are
                        // lost, and blank lines are skipped.
                        line = line == null ? null : line.Trim();
                        if (line == null)
                        {
                            break;
                        }
                        if (line.Length == 0)
                        {
                            continue;
                        }
                        // The line is split at the first '|', so the value may hold '|' itself:
                        // k|a|b gives key k and value a|b. A non-empty line with no '|' makes
                        // Substring throw. The catch then reports it, the read ends, and the
                        // records added so far are kept.
                        int separator = line.IndexOf("|");
                        string key = line.Substring(0, separator);
                        string value = line.Substring(separator + 1);
                        if (!this.records.ContainsKey(key))
                        {
                            this.records.Add(key, value);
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
                // Creates the missing parent directory before the writer opens the file.
                if (!Directory.Exists(Path.GetDirectoryName(filename)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(filename));
                }
                StreamWriter streamWriter = new StreamWriter(filename);
                foreach (KeyValuePair<string, string> record in this.records)
                {
                    // Each record is written as one key|value line, the form that ReadFile parses.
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
