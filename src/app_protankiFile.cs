/*
 * Loads translation pairs into one dictionary, either from a PO file or from a line-based "key:
 * value" file, and writes them back in that line form. ReadPoObject turns PO escapes for
 * backslash, tab and quote into the real characters, while ReadYmlFile stores lines as they are.
 * Both readers use m_lookup.Add, so a key that is already present throws instead of being skipped
 * or replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Polibsharp
{
    public class app_protankiFile
    {
        public Dictionary<string, string> m_lookup = new Dictionary<string, string>();

        public void ReadPoFile(string filename)
        {
            poFile pofile = new poFile();
            pofile.ReadPoFile(filename);
            this.ReadPoObject(pofile, true);
        }

        /// <summary>
        /// A null msgid is skipped when skipHeader is true and otherwise stored under the empty
        /// key. Each entry must carry both a "msgid" and a "msgstr" key.
        /// </summary>
        public void ReadPoObject(poFile po, bool skipHeader = true)
        {
            foreach (Dictionary<string, string> item in po.m_lookup)
            {
                string key = "";
                string value = "";
                string msgid = item["msgid"];
                if (msgid != null)
                {
                    // Doubled backslashes are first parked in a placeholder so the tab and quote
                    // replacements cannot consume them, then turned into one backslash at the end.
                    // So x\\ty gives x\ty with a literal backslash and t, while x\ty gives x, a
                    // tab, y. Escaped newlines are left unchanged.
                    key = msgid.Replace("\\\\", "<<>>SPT<<>>").Replace("\\t", "\t").Replace("\\\"", "\"").Replace("<<>>SPT<<>>", "\\");
                }
                else if (skipHeader)
                {
                    continue;
                }
                string msgstr = item["msgstr"];
                if (msgstr != null)
                {
                    value = msgstr.Replace("\\\\", "<<>>SPT<<>>").Replace("\\t", "\t").Replace("\\\"", "\"").Replace("<<>>SPT<<>>", "\\");
                }
                this.m_lookup.Add(key, value);
            }
        }

        public void ReadYmlFile(string filename)
        {
            // Nothing here catches exceptions, so an open failure, a repeated key, or a non-blank
            // line without ": " (Substring then gets -1) reaches the caller.
            TextReader textReader = File.OpenText(filename);
            while (true)
            {
                string line = textReader.ReadLine();
                line = (line == null ? null : line.Trim());
                if (line == null)
                {
                    return;
                }
                if (line.Length == 0)
                {
                    continue;
                }
                // The line is split at the first ": ", so "a: b: c" gives key a and value "b: c".
                int separator = line.IndexOf(": ");
                string key = line.Substring(0, separator);
                string value = line.Substring(separator + 2);
                this.m_lookup.Add(key, value);
            }
        }

        public void SaveYmlFile(string filename)
        {
            // The writer is created before the try, so a failure to open the file reaches the
            // caller. Only failures while writing are caught.
            StreamWriter streamWriter = new StreamWriter(filename);
            try
            {
                foreach (KeyValuePair<string, string> item in this.m_lookup)
                {
                    streamWriter.WriteLine(string.Concat(item.Key, ": ", item.Value));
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
