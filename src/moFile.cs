/*
 * Reads and writes gettext MO files, keeping pairs of original and translation in m_lookup.
 * ReadMoFile parses the 28-byte header into a moFileInfo, reads the two tables of lengths and
 * offsets, then seeks to each string and decodes it as UTF-8. On any read error it closes the
 * file, prints a message, and returns with the pairs read so far kept. ReadPoObject fills the same
 * dictionary from a poFile, and SaveMoFile lays the dictionary out again as header, tables and
 * NUL-terminated strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace Polibsharp
{
    public class moFile
    {        
        /// <summary>
        /// This is the magic value as read in this reader's byte order. MagicReversed is the same
        /// value with its bytes swapped, which is how a file of the other byte order reads.
        /// </summary>
        private const uint MagicNumber = 0x950412de;
        private const uint MagicReversed = 0xde120495;
        public Dictionary<string, string> m_lookup = new Dictionary<string, string>();

        public virtual void ReadMoFile(string filename)
        {
            moFileInfo _moFileInfo = new moFileInfo()
            {
                m_translationPairInformation = new List<moFileTranslationPairInformation>()
            };
            BinaryReader binaryReader = null;
            try
            {
                binaryReader = new BinaryReader(File.OpenRead(filename));
            }
            catch (Exception)
            {
                Console.WriteLine(string.Concat("Cannot open File ", filename));
                return;
            }
            try
            {
                // These are the seven 4-byte header fields in file order: magic, revision, string
                // count, the offsets of the original and translation tables, and the hash table
                // size and offset.
                _moFileInfo.m_magicNumber = binaryReader.ReadUInt32();
                _moFileInfo.m_fileVersion = binaryReader.ReadInt32();
                _moFileInfo.m_numStrings = binaryReader.ReadInt32();
                _moFileInfo.m_offsetOriginal = binaryReader.ReadInt32();
                _moFileInfo.m_offsetTranslation = binaryReader.ReadInt32();
                _moFileInfo.m_sizeHashtable = binaryReader.ReadInt32();
                _moFileInfo.m_offsetHashtable = binaryReader.ReadInt32();
            }
            catch (Exception)
            {
                binaryReader.Close();
                Console.WriteLine("Stream bad during reading. The .mo-file seems to be invalid or has bad descriptions!");
                return;
            }
            if (MagicNumber != _moFileInfo.m_magicNumber)
            {
                if (MagicReversed != _moFileInfo.m_magicNumber)
                {
                    binaryReader.Close();
                    Console.WriteLine("The Magic Number does not match in all cases!");
                }
                else
                {
                    // A byte-swapped file is recognised but not parsed, and m_lookup stays
                    // unchanged.
                    _moFileInfo.m_reversed = true;
                    binaryReader.Close();
                    Console.WriteLine("Magic Number is reversed. We do not support this yet!");
                }
            }
            else
            {
                _moFileInfo.m_reversed = false;
                // The tables are read straight after the header rather than at the header offsets.
                // So the originals table is taken to start at byte 28, with the translations table
                // directly behind it, which is the layout SaveMoFile writes.
                for (int i = 0; i < _moFileInfo.m_numStrings; i++)
                {
                    moFileTranslationPairInformation _moFileTranslationPairInformation = new moFileTranslationPairInformation();
                    try
                    {
                        _moFileTranslationPairInformation.m_orLength = binaryReader.ReadInt32();
                        _moFileTranslationPairInformation.m_orOffset = binaryReader.ReadInt32();
                    }
                    catch (Exception)
                    {
                        binaryReader.Close();
                        Console.WriteLine("Stream bad during reading. The .mo-file seems to be invalid or has bad descriptions!");
                        return;
                    }
                    _moFileInfo.m_translationPairInformation.Add(_moFileTranslationPairInformation);
                }
                for (int j = 0; j < _moFileInfo.m_numStrings; j++)
                {
                    try
                    {
                        // The list returns a copy of the struct, so the translation fields are set
                        // on that copy and the copy is stored back in slot j.
                        moFileTranslationPairInformation item = _moFileInfo.m_translationPairInformation[j];
                        item.m_trLength = binaryReader.ReadInt32();
                        item.m_trOffset = binaryReader.ReadInt32();
                        _moFileInfo.m_translationPairInformation[j] = item;
                    }
                    catch (Exception)
                    {
                        binaryReader.Close();
                        Console.WriteLine("Stream bad during reading. The .mo-file seems to be invalid or has bad descriptions!");
                        return;
                    }
                }
                for (int k = 0; k < _moFileInfo.m_numStrings; k++)
                {
                    int mOrLength = _moFileInfo.m_translationPairInformation[k].m_orLength;
                    int mTrLength = _moFileInfo.m_translationPairInformation[k].m_trLength;
                    int mOrOffset = _moFileInfo.m_translationPairInformation[k].m_orOffset;
                    int mTrOffset = _moFileInfo.m_translationPairInformation[k].m_trOffset;
                    string original = "";
                    string translation = "";
                    try
                    {
                        // Lengths exclude the NUL terminator, so only the string bytes are
                        // decoded. A later pair with the same original replaces the earlier one.
                        binaryReader.BaseStream.Seek(mOrOffset, SeekOrigin.Begin);
                        original = Encoding.UTF8.GetString(binaryReader.ReadBytes(mOrLength));
                    }
                    catch (Exception)
                    {
                        binaryReader.Close();
                        Console.WriteLine("Stream bad during reading. The .mo-file seems to be invalid or has bad descriptions!");
                        return;
                    }
                    try
                    {
                        binaryReader.BaseStream.Seek(mTrOffset, SeekOrigin.Begin);
                        translation = Encoding.UTF8.GetString(binaryReader.ReadBytes(mTrLength));
                    }
                    catch (Exception)
                    {
                        binaryReader.Close();
                        Console.WriteLine("Stream bad during reading. The .mo-file seems to be invalid or has bad descriptions!");
                        return;
                    }
                    this.m_lookup[original] = translation;
                }
                binaryReader.Close();
            }
        }

        public virtual void ReadPoFile(string filename)
        {
            poFile pofile = new poFile();
            pofile.ReadPoFile(filename);
            this.ReadPoObject(pofile);
        }

        /// <summary>
        /// Unlike the other PO readers here, this one stores entries with a null msgid under the
        /// empty key and also decodes \n. Add throws on a repeated original.
        /// </summary>
        public virtual void ReadPoObject(poFile pofile)
        {
            foreach (Dictionary<string, string> item in pofile.m_lookup)
            {
                string original = "";
                string translation = "";
                string msgid = item["msgid"];
                if (msgid != null)
                {
                    original = msgid.Replace("\\\\", "<<>>SPT<<>>").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\"", "\"").Replace("<<>>SPT<<>>", "\\");
                }
                string msgstr = item["msgstr"];
                if (msgstr != null)
                {
                    translation = msgstr.Replace("\\\\", "<<>>SPT<<>>").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\"", "\"").Replace("<<>>SPT<<>>", "\\");
                }
                this.m_lookup.Add(original, translation);
            }
        }

        public virtual void SaveMoFile(string filename)
        {
            BinaryWriter binaryWriter = new BinaryWriter(File.Open(filename, FileMode.Create));
            try
            {
                // BinaryWriter writes little-endian, which is also how BinaryReader.ReadUInt32
                // reads, so ReadMoFile sees this value as MagicNumber.
                binaryWriter.Write(MagicNumber);
                binaryWriter.Write(0);
                binaryWriter.Write(this.m_lookup.Count);
                // For N pairs, the originals table sits at 28 and the translations table at 28 +
                // 8N, each entry being a 4-byte length and a 4-byte offset. Strings start at 28 +
                // 16N, and the hash table has size 0. With N = 2, the tables start at 28 and 44
                // and the strings at 60.
                binaryWriter.Write(28);
                binaryWriter.Write(28 + this.m_lookup.Count * 8);
                binaryWriter.Write(0);
                binaryWriter.Write(28 + this.m_lookup.Count * 16);
                uint offset = (uint)(28 + this.m_lookup.Count * 16);
                // with no hash table, readers find the originals by binary search, so they are written sorted
                List<KeyValuePair<string, string>> sorted = this.m_lookup.OrderBy(item => item.Key, StringComparer.Ordinal).ToList();
                foreach (KeyValuePair<string, string> item in sorted)
                {
                    // Each offset advances by the byte length plus one for the NUL. With sorted
                    // keys a and bc and values x and yz, the key entries are (1, 60) and (2, 62)
                    // and the value entries are (1, 65) and (2, 67).
                    binaryWriter.Write((uint)Encoding.UTF8.GetBytes(item.Key).Length);
                    binaryWriter.Write(offset);
                    offset = offset + (uint)Encoding.UTF8.GetBytes(item.Key).Length + 1;
                }
                foreach (KeyValuePair<string, string> item in sorted)
                {
                    binaryWriter.Write((uint)Encoding.UTF8.GetBytes(item.Value).Length);
                    binaryWriter.Write(offset);
                    offset = offset + (uint)Encoding.UTF8.GetBytes(item.Value).Length + 1;
                }
                // The strings follow the same sorted order as the tables, originals first, so each
                // string lands at the offset computed above.
                foreach (KeyValuePair<string, string> item in sorted)
                {
                    binaryWriter.Write(Encoding.UTF8.GetBytes(item.Key));
                    binaryWriter.Write((byte)0);
                }
                foreach (KeyValuePair<string, string> item in sorted)
                {
                    binaryWriter.Write(Encoding.UTF8.GetBytes(item.Value));
                    binaryWriter.Write((byte)0);
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(string.Concat("Cannot save .mo file:", filename));
                Console.WriteLine(exception.Message);
            }
            finally
            {
                // Closes the file even after a failed write. An error from File.Open itself comes
                // before the try and reaches the caller.
                binaryWriter.Close();
            }
        }

        /// <summary>
        /// Holds the parsed header. m_translationPairInformation gets one entry per string, with
        /// the original and translation halves filled in two passes.
        /// </summary>
        private struct moFileInfo
        {
            public uint m_magicNumber;

            public int m_fileVersion;

            public int m_numStrings;

            public int m_offsetOriginal;

            public int m_offsetTranslation;

            public int m_sizeHashtable;

            public int m_offsetHashtable;

            public bool m_reversed;

            public List<moFileTranslationPairInformation> m_translationPairInformation;
        }

        /// <summary>
        /// Byte length and absolute file offset of one original string and of its translation. The
        /// lengths do not count the NUL terminator.
        /// </summary>
        private struct moFileTranslationPairInformation
        {
            public int m_orLength;

            public int m_orOffset;

            public int m_trLength;

            public int m_trOffset;
        }
    }
}
