using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace Polibsharp
{
    public class moFile
    {        
        private const uint MagicNumber = 0x950412de;
        private const uint MagicReversed = 0xde120495;
        public System.Collections.Generic.Dictionary<string, string> m_lookup = new System.Collections.Generic.Dictionary<string, string>();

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
            if ((ulong)MagicNumber != _moFileInfo.m_magicNumber)
            {
                if ((ulong)MagicReversed != _moFileInfo.m_magicNumber)
                {
                    binaryReader.Close();
                    Console.WriteLine("The Magic Number does not match in all cases!");
                }
                else
                {
                    _moFileInfo.m_reversed = true;
                    binaryReader.Close();
                    Console.WriteLine("Magic Number is reversed. We do not support this yet!");
                }
            }
            else
            {
                _moFileInfo.m_reversed = false;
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
                    string str = "";
                    string str1 = "";
                    try
                    {
                        binaryReader.BaseStream.Seek((long)mOrOffset, SeekOrigin.Begin);
                        byte[] numArray = binaryReader.ReadBytes(mOrLength);
                        str = Encoding.UTF8.GetString(numArray);
                    }
                    catch (Exception)
                    {
                        binaryReader.Close();
                        Console.WriteLine("Stream bad during reading. The .mo-file seems to be invalid or has bad descriptions!");
                        return;
                    }
                    try
                    {
                        binaryReader.BaseStream.Seek((long)mTrOffset, SeekOrigin.Begin);
                        byte[] numArray1 = binaryReader.ReadBytes(mTrLength);
                        str1 = Encoding.UTF8.GetString(numArray1);
                    }
                    catch (Exception)
                    {
                        binaryReader.Close();
                        Console.WriteLine("Stream bad during reading. The .mo-file seems to be invalid or has bad descriptions!");
                        return;
                    }
                    this.m_lookup[str] = str1;
                    str = null;
                    str1 = null;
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

        public virtual void ReadPoObject(poFile pofile)
        {
            foreach (System.Collections.Generic.Dictionary<string, string> m_lookup in pofile.m_lookup)
            {
                string replace = "";
                string str = "";
                string msgid = m_lookup["msgid"];
                if (msgid != null)
                {
                    replace = msgid.Replace("\\\\", "<<>>SPT<<>>").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\"", "\"").Replace("<<>>SPT<<>>", "\\");
                }
                string msgstr = m_lookup["msgstr"];
                if (msgstr != null)
                {
                    str = msgstr.Replace("\\\\", "<<>>SPT<<>>").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\"", "\"").Replace("<<>>SPT<<>>", "\\");
                }
                this.m_lookup.Add(replace, str);
            }
        }

        public virtual void SaveMoFile(string filename)
        {
            BinaryWriter binaryWriter = new BinaryWriter(File.Open(filename, FileMode.Create));
            try
            {
                binaryWriter.Write((uint)2500072158L);
                binaryWriter.Write(0);
                binaryWriter.Write(this.m_lookup.Count);
                binaryWriter.Write(28);
                binaryWriter.Write(28 + this.m_lookup.Count * 8);
                binaryWriter.Write(0);
                binaryWriter.Write(28 + this.m_lookup.Count * 16);
                uint num = (uint)(28 + this.m_lookup.Count * 16);
                // with no hash table, readers find the originals by binary search, so they are written sorted
                List<KeyValuePair<string, string>> sorted = this.m_lookup.OrderBy(item => item.Key, StringComparer.Ordinal).ToList();
                foreach (System.Collections.Generic.KeyValuePair<string, string> m_lookup in sorted)
                {
                    binaryWriter.Write((uint)Encoding.UTF8.GetBytes(m_lookup.Key).Length);
                    binaryWriter.Write(num);
                    num = num + (uint)((uint)Encoding.UTF8.GetBytes(m_lookup.Key).Length + 1);
                }
                foreach (System.Collections.Generic.KeyValuePair<string, string> keyValuePair in sorted)
                {
                    binaryWriter.Write((uint)Encoding.UTF8.GetBytes(keyValuePair.Value).Length);
                    binaryWriter.Write(num);
                    num = num + (uint)((uint)Encoding.UTF8.GetBytes(keyValuePair.Value).Length + 1);
                }
                foreach (System.Collections.Generic.KeyValuePair<string, string> m_lookup1 in sorted)
                {
                    binaryWriter.Write(Encoding.UTF8.GetBytes(m_lookup1.Key));
                    binaryWriter.Write((byte)0);
                }
                foreach (System.Collections.Generic.KeyValuePair<string, string> keyValuePair1 in sorted)
                {
                    binaryWriter.Write(Encoding.UTF8.GetBytes(keyValuePair1.Value));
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
                binaryWriter.Close();
            }
        }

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

            public List<moFile.moFileTranslationPairInformation> m_translationPairInformation;
        }

        private struct moFileTranslationPairInformation
        {
            public int m_orLength;

            public int m_orOffset;

            public int m_trLength;

            public int m_trOffset;
        }
    }
}
