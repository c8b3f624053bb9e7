/*
 * Holds a translation catalog as an ordered list of string-keyed records and moves it between the
 * gettext PO text format, CSV output and several other catalog readers. Each record is a
 * dictionary using the keys reference, flag, msgid, msgstr and sometimes msgctxt, but records
 * built by the Read*Object methods carry only msgid, msgstr and at most msgctxt. A caller loads
 * records with ReadPoFile or a Read*File method, rewrites fields in place with the Transform
 * methods or SwapKeys, then writes with SavePoFile or SaveCsvFile. Every method works on the
 * shared m_lookup list, and loaders append, so loading twice accumulates records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace Polibsharp
{
    public class poFile
    {
        /// <summary>
        /// Records in file order; AddHeader inserts at index 0, every other method that adds
        /// records appends at the end.
        /// </summary>
        public List<Dictionary<string, string>> m_lookup = new List<Dictionary<string, string>>();

        /// <summary>
        /// Puts a header record first: empty msgid with the metadata text as msgstr, which is the
        /// shape Transform1 skips when skip_header is true.
        /// </summary>
        public void AddHeader()
        {
            var keys_and_values = new Dictionary<string, string>();
            keys_and_values.Add("reference", null);
            keys_and_values.Add("flag", null);
            keys_and_values.Add("msgid", "");
            keys_and_values.Add("msgstr", "MIME-Version: 1.0\nContent-Type: text/plain; charset=UTF-8\nContent-Transfer-Encoding: 8bit\nX-Generator: Polibsharp 1.0\\n");
            m_lookup.Insert(0, keys_and_values);
        }

        public void AddRecord(string reference, string msgid, string msgstr)
        {
            // A null translation is stored as empty, so Transform5 later drops the record and
            // SavePoFile writes msgstr "".
            if (msgstr == null) msgstr = "";
            var keys_and_values = new Dictionary<string, string>();
            keys_and_values.Add("reference", reference);
            keys_and_values.Add("flag", null);
            keys_and_values.Add("msgid", msgid);
            keys_and_values.Add("msgstr", msgstr);
            m_lookup.Add(keys_and_values);
        }

        /// <summary>
        /// Same as the three-argument overload but also stores msgctxt, which SavePoFile writes
        /// only when it is non-null and has no newline.
        /// </summary>
        public void AddRecord(string reference, string msgid, string msgstr, string msgctxt)
        {
            if (msgstr == null) msgstr = "";
            var keys_and_values = new Dictionary<string, string>();
            keys_and_values.Add("reference", reference);
            keys_and_values.Add("flag", null);
            keys_and_values.Add("msgid", msgid);
            keys_and_values.Add("msgstr", msgstr);
            keys_and_values.Add("msgctxt", msgctxt);
            m_lookup.Add(keys_and_values);
        }

        /// <summary>
        /// Parses with a small state machine in stringin: 1 is outside a string, 2 follows a msgid
        /// line, 3 follows a msgstr line, so quoted continuation lines know which builder to
        /// extend. A record is stored only when a blank line or end of file arrives in state 3 with
        /// both msgid and msgstr captured. Lines such as msgctxt, msgid_plural or msgstr[0] match
        /// neither prefix and are ignored.
        /// </summary>
        public void ReadPoFile(string filename)
        {
            TextReader sr = File.OpenText(filename);

            int stringin = 1;
            string line, raw;

            string in_ref = null;
            string in_flag = null;
            StringBuilder in_id = null;
            StringBuilder in_value = null;

            while (true)
            {
                raw = sr.ReadLine();
                // line keeps trailing whitespace and supplies reference text; raw is fully trimmed
                // and drives every test.
                line = (raw != null) ? raw.TrimStart() : null;
                raw = (raw != null) ? raw.Trim() : null;

                if ((raw == null) || (raw.Length == 0))
                {
                    if (stringin == 3 && in_id != null && in_value != null)
                    {
                        var keys_and_values = new Dictionary<string, string>();
                        keys_and_values.Add("reference", in_ref);
                        keys_and_values.Add("flag", in_flag);
                        // Unescapes in a fixed order: an escaped backslash pair is parked under a
                        // placeholder so its second backslash cannot start a \n, then \n becomes a
                        // newline, the pair is restored still doubled, and \" becomes a quote. So
                        // a\\nb keeps both backslashes and the n, while a\nb becomes a, newline,
                        // b.
                        keys_and_values.Add("msgid", in_id.ToString().Replace("\\\\", "<<>>SPT<<>>").Replace("\\n", "\n").Replace("<<>>SPT<<>>", "\\\\").Replace("\\\"", "\""));
                        keys_and_values.Add("msgstr", in_value.ToString().Replace("\\\\", "<<>>SPT<<>>").Replace("\\n", "\n").Replace("<<>>SPT<<>>", "\\\\").Replace("\\\"", "\""));
                        m_lookup.Add(keys_and_values);
                        // Cleared so the next entry starts without this entry's comments or
                        // strings.
                        in_ref = null;
                        in_flag = null;
                        in_id = null;
                        in_value = null;
                    }
                    if (raw == null)
                    {
                        break;
                    }
                    // Back to state 1 so quoted lines after a blank line are not appended to a
                    // finished field.
                    stringin = 1;
                }
                else if (raw[0] == '#')
                {
                    if (raw.Length > 1)
                    {
                        if (raw[1] == ':')
                        {
                            // Text after the three-character "#: " prefix is appended; several
                            // reference lines are concatenated with no separator.
                            in_ref += line.Substring(3);
                        }
                        else if (raw[1] == ',')
                        {
                            // Flags come from the fully trimmed line and are likewise
                            // concatenated.
                            in_flag += raw.Substring(3);
                        }
                    }
                }
                else
                {
                    bool msgid = raw.StartsWith("msgid ");
                    // msgid is tested first so one line cannot set both; the trailing space in
                    // "msgid " keeps msgid_plural from matching.
                    bool msgstr = !msgid && raw.StartsWith("msgstr ");
                    if (msgid || msgstr)
                    {
                        stringin = (msgid ? 2 : 3);
                        int pos1 = raw.IndexOf('"');
                        if (pos1 == -1)
                            continue;
                        int pos2 = raw.IndexOf('"', pos1 + 1);
                        // Skips quotes preceded by a backslash; for msgid "say \"hi\"" the search
                        // passes both escaped quotes and stops on the last one.
                        while (pos2 != -1 && raw[pos2 - 1] == '\\')
                        {
                            pos2 = raw.IndexOf('"', pos2 + 1);
                        }
                        if (pos2 == -1)
                            continue;

                        // Text between the quotes, still escaped; a new builder replaces any
                        // earlier value for this field in the same entry.
                        string str = raw.Substring(pos1 + 1, pos2 - pos1 - 1);
                        if (msgid)
                        {
                            in_id = new StringBuilder();
                            in_id.Append(str);
                        }
                        else
                        {
                            in_value = new StringBuilder();
                            in_value.Append(str);
                        }

                    }
                    else if (raw[0] == '"')
                    {
                        // Continuation line: the leading quote and, when present, the trailing
                        // quote are removed; unescaping waits until the record is stored.
                        if (raw[raw.Length - 1] == '"')
                        {
                            raw = raw.Substring(1, raw.Length - 2);
                        }
                        else
                        {
                            raw = raw.Substring(1, raw.Length - 1);
                        }
                        // In state 1 the continuation text is dropped.
                        switch (stringin)
                        {
                            case 2:
                                in_id.Append(raw);
                                break;
                            case 3:
                                in_value.Append(raw);
                                break;
                        }
                    }
                }
            }

            sr.Close();
        }

        /// <summary>
        /// For each record moves msgid to reference and msgstr to msgid and sets msgstr to null,
        /// overwriting any existing reference. With skip_header, records whose msgid is empty, such
        /// as the AddHeader record, are left unchanged.
        /// </summary>
        public void Transform1(bool skip_header = true)
        {
            foreach (Dictionary<string, string> item in m_lookup)
            {
                if (item["msgid"] == "" & skip_header) continue;
                item["reference"] = item["msgid"];
                item["msgid"] = item["msgstr"];
                item["msgstr"] = null;
            }
        }

        /// <summary>
        /// Rotates the other way: msgid to msgstr, reference to msgid, reference cleared. After
        /// Transform1 this restores msgid and msgstr, but the earlier reference is gone. Every
        /// record must contain a reference key or the indexer throws KeyNotFoundException.
        /// </summary>
        public void Transform2()
        {
            foreach (Dictionary<string, string> item in m_lookup)
            {
                item["msgstr"] = item["msgid"];
                item["msgid"] = item["reference"];
                item["reference"] = null;
            }
        }

        /// <summary>
        /// Makes the reference comment text the msgid and clears reference, keeping msgstr; needs a
        /// reference key in every record.
        /// </summary>
        public void Transform3()
        {
            foreach (Dictionary<string, string> item in m_lookup)
            {
                item["msgid"] = item["reference"];
                item["reference"] = null;
            }
        }

        public void Transform4()
        {
            foreach (Dictionary<string, string> item in m_lookup)
            {
                // Untranslated entries, null or empty, take the source text as their translation.
                if (item["msgstr"] == null || item["msgstr"] == "") item["msgstr"] = item["msgid"];
            }
        }

        public void Transform5()
        {
            // Drops every record without a translation, whether null or empty.
            m_lookup.RemoveAll(item => item["msgstr"] == null);
            m_lookup.RemoveAll(item => item["msgstr"] == "");
        }

        public void Transform6()
        {
            foreach (Dictionary<string, string> item in m_lookup)
            {
                // Adds msgctxt only where it is absent, so existing contexts survive; a null msgid
                // leaves the record without one.
                if (!item.ContainsKey("msgctxt") && item["msgid"] != null) item.Add("msgctxt", item["msgid"]);
            }
        }

        public void Transform7()
        {
            foreach (Dictionary<string, string> item in m_lookup)
            {
                // Same as Transform6 but copies reference, which must exist as a key in every
                // record.
                if (!item.ContainsKey("msgctxt") && item["reference"] != null) item.Add("msgctxt", item["reference"]);
            }
        }

        /// <summary>
        /// Both keys must exist in each record; otherwise KeyNotFoundException stops the loop with
        /// earlier records already swapped.
        /// </summary>
        public void SwapKeys(string A, string B)
        {
            foreach (Dictionary<string, string> item in m_lookup)
            {
                string temp = item[A];
                item[A] = item[B];
                item[B] = temp;
            }
        }

        public void SaveCsvFile(string filename, string columns = "msgid,msgstr", string delimeter = ";")
        {
            StreamWriter txt = new StreamWriter(filename);
            // Spaces are stripped, so "msgid, msgstr" names the same two columns as
            // "msgid,msgstr"; each named key must exist in every record.
            string[] columns_arr = columns.Replace(" ", "").Split(',');
            try
            {
                foreach (Dictionary<string, string> item in m_lookup)
                {
                    string str = "";
                    foreach (string column in columns_arr)
                    {
                        // Newlines are written as the two characters \n so a record stays on one
                        // line; a null value leaves an empty field. With columns msgid,msgstr,
                        // msgid "a" and msgstr null build "a;;".
                        if (item[column] != null) str += item[column].Replace("\n", "\\n") + delimeter;
                        else str += delimeter;
                    }
                    // Removes the trailing delimiter, turning "a;;" into "a;".
                    str = str.Substring(0, str.Length - delimeter.Length);
                    txt.WriteLine(str);
                }
            }
            finally
            {
                txt.Flush();
                txt.Close();
            }
        }

        public void SavePoFile(string filename)
        {
            string dir = Path.GetDirectoryName(filename);
            // An empty directory part, as for a bare file name, means the current directory and
            // nothing is created.
            if (dir.Length > 0 && !Directory.Exists(dir)) Directory.CreateDirectory(Path.GetDirectoryName(filename));
            StreamWriter txt = new StreamWriter(filename);
            try
            {
                foreach (Dictionary<string, string> item in m_lookup)
                {
                    // Key checks are needed because records from the Read*Object methods have no
                    // reference or flag key.
                    if (item.ContainsKey("reference")) if (item["reference"] != null) txt.WriteLine("#: " + item["reference"]);
                    if (item.ContainsKey("flag")) if (item["flag"] != null) txt.WriteLine("#, " + item["flag"]);
                    if (item.ContainsKey("msgctxt"))
                    {
                        // A null or multi-line context cannot go on one line, so it is reported on
                        // the console and the record is written without msgctxt.
                        if (item["msgctxt"] != null && !item["msgctxt"].Contains("\n"))
                        {
                            txt.WriteLine("msgctxt \"" + item["msgctxt"] + "\"");
                        }
                        else
                        {
                            Console.WriteLine("poFile.SavePoFile(): unsupported format of msgctxt");
                            Console.WriteLine("===");
                            Console.WriteLine(item["msgctxt"]);
                            Console.WriteLine("===");
                        }
                    }
                    if (item.ContainsKey("msgid"))
                    {
                        if (item["msgid"] == null)
                        {
                            txt.WriteLine("msgid \"\"");
                        }
                        else
                        {
                            // Quotes are escaped and each newline closes the string and opens a
                            // continuation line: "a\nb" is written as msgid "a\n" followed by a
                            // line "b". Reading that back with ReadPoFile yields "a\nb" again.
                            txt.WriteLine("msgid \"" + item["msgid"].Replace("\"", "\\\"").Replace("\n", "\\n\"\n\"") + "\"");
                        }
                    }
                    if (item.ContainsKey("msgstr"))
                    {
                        if (item["msgstr"] == null)
                        {
                            txt.WriteLine("msgstr \"\"");
                        }
                        else
                        {
                            txt.WriteLine("msgstr \"" + item["msgstr"].Replace("\"", "\\\"").Replace("\n", "\\n\"\n\"") + "\"");
                        }
                    }
                    // The blank line ends the entry, which ReadPoFile needs before it stores a
                    // record.
                    txt.WriteLine("");
                }
            }
            finally
            {
                txt.Flush();
                txt.Close();
            }
        }

        public void ReadMoFile(string filename)
        {
            moFile mo = new moFile();
            mo.ReadMoFile(filename);
            ReadMoObject(mo);
        }

        /// <summary>
        /// Each key/value pair becomes a record with only msgid and msgstr.
        /// </summary>
        public void ReadMoObject(moFile mofile)
        {
            foreach (var item in mofile.m_lookup)
            {
                var keys_and_values = new Dictionary<string, string>();
                keys_and_values.Add("msgid", item.Key);
                keys_and_values.Add("msgstr", item.Value);
                m_lookup.Add(keys_and_values);
            }
        }

        public void ReadYmlFile(string filename)
        {
            app_protankiFile yml = new app_protankiFile();
            yml.ReadYmlFile(filename);
            ReadYmlObject(yml);
        }

        public void ReadYmlObject(app_protankiFile ymlfile)
        {
            foreach (var item in ymlfile.m_lookup)
            {
                var keys_and_values = new Dictionary<string, string>();
                keys_and_values.Add("msgid", item.Key);
                keys_and_values.Add("msgstr", item.Value);
                m_lookup.Add(keys_and_values);
            }
        }

        public void ReadXcFile(string filename)
        {
            app_xvmFile xc = new app_xvmFile();
            xc.ReadXcFile(filename);
            ReadXcObject(xc);
        }

        public void ReadXcObject(app_xvmFile xcfile)
        {
            foreach (var item in xcfile.records)
            {
                var keys_and_values = new Dictionary<string, string>();
                keys_and_values.Add("msgid", item.Key);
                // The key also becomes the context, so SavePoFile writes a msgctxt line for these
                // records.
                keys_and_values.Add("msgctxt", item.Key);
                keys_and_values.Add("msgstr", item.Value);
                m_lookup.Add(keys_and_values);
            }
        }

        public void ReadSteamFile(string filename)
        {
            app_steamFile steam = new app_steamFile();
            steam.ReadFile(filename);
            ReadSteamObject(steam);
        }

        public void ReadSteamObject(app_steamFile steamfile)
        {
            foreach (var item in steamfile.records)
            {
                var keys_and_values = new Dictionary<string, string>();
                keys_and_values.Add("msgid", item.Key);
                // Backslashes are doubled because SavePoFile escapes only quotes and newlines, so
                // each backslash is written as the PO escape \\.
                keys_and_values.Add("msgstr", item.Value.Replace("\\", "\\\\"));
                m_lookup.Add(keys_and_values);
            }
        }

        public void ReadMnbFile(string filename)
        {
            app_mnbFile mnb = new app_mnbFile();
            mnb.ReadFile(filename);
            ReadMnbObject(mnb);
        }

        public void ReadMnbObject(app_mnbFile mnbfile)
        {
            foreach (var item in mnbfile.records)
            {
                var keys_and_values = new Dictionary<string, string>();
                keys_and_values.Add("msgid", item.Key);
                keys_and_values.Add("msgstr", item.Value);
                m_lookup.Add(keys_and_values);
            }
        }
    }
}
