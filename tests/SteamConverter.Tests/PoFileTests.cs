/*
 * Exercises poFile on the Po text and covers reading, saving and rereading, an added header and
 * record, the numbered Transform methods, SwapKeys and CSV output. Po has three entries: a header
 * with an empty msgid, Token_One with a fuzzy flag and a msgid split over two quoted lines, and
 * Token_Two with an empty msgstr. MoFileTests reuses Po.
 */
using System.IO;
using System.Linq;
using Polibsharp;
using Xunit;

namespace SteamConverter.Tests
{
    public class PoFileTests
    {
        /// <summary>
        /// The second entry's msgid "" is followed by two continuation lines, and reading joins
        /// them into "First line\nsay \"hi\"".
        /// </summary>
        public const string Po = "msgid \"\"\nmsgstr \"\"\n\"Language: be\\n\"\n\n"
            + "#: Token_One\n#, fuzzy\nmsgid \"\"\n\"First line\\n\"\n\"say \\\"hi\\\"\"\nmsgstr \"Першы\"\n\n"
            + "#: Token_Two\nmsgid \"Two\"\nmsgstr \"\"";

        static string Dump(poFile po)
        {
            // Turns each entry into key=value pairs sorted by key and joins the entries with "|".
            // Two lookups then compare equal even if their dictionaries enumerate in a different
            // order.
            return string.Join("|", po.m_lookup.Select(item => string.Join(",", item.OrderBy(kv => kv.Key).Select(kv => kv.Key + "=" + kv.Value))));
        }

        [Fact]
        public void ReadSaveAndReadAgainKeepsEveryEntry()
        {
            var po = new poFile();
            po.ReadPoFile(Files.Write("in.po", Po));
            // The header counts as entry 0, so Token_One is at index 1.
            Assert.Equal(3, po.m_lookup.Count);
            Assert.Equal("Token_One", po.m_lookup[1]["reference"]);
            Assert.Equal("fuzzy", po.m_lookup[1]["flag"]);
            Assert.Equal("First line\nsay \"hi\"", po.m_lookup[1]["msgid"]);
            Assert.Equal("Першы", po.m_lookup[1]["msgstr"]);
            Assert.Equal("Two", po.m_lookup[2]["msgid"]);

            string saved = Files.Write("out.po", "");
            po.SavePoFile(saved);
            var again = new poFile();
            again.ReadPoFile(saved);
            Assert.Equal(Dump(po), Dump(again));
        }

        [Fact]
        public void AddedHeaderAndRecordAreSaved()
        {
            var po = new poFile();
            po.AddRecord("Token", "Id", null, "Context");
            po.AddHeader();
            string saved = Files.Write("out.po", "");
            po.SavePoFile(saved);
            // AddHeader was called after AddRecord, yet its header must be the first entry in the
            // saved file.
            Assert.StartsWith("msgid \"\"\nmsgstr \"MIME-Version: 1.0\\n\"\n", File.ReadAllText(saved));
            Assert.EndsWith("\n\n#: Token\nmsgctxt \"Context\"\nmsgid \"Id\"\nmsgstr \"\"\n\n", File.ReadAllText(saved));
        }

        [Fact]
        public void TransformsMoveTheFieldsAsNamed()
        {
            var po = new poFile();
            po.ReadPoFile(Files.Write("in.po", Po));
            // Transform3 followed by Transform5 leaves two entries. The header's msgid becomes
            // null and Token_One's reference becomes its msgid.
            po.Transform3();
            po.Transform5();
            Assert.Equal(new string[] { null, "Token_One" }, po.m_lookup.Select(item => item["msgid"]));
            po.Transform6();
            Assert.False(po.m_lookup[0].ContainsKey("msgctxt"));
            Assert.Equal("Token_One", po.m_lookup[1]["msgctxt"]);

            po = new poFile();
            po.ReadPoFile(Files.Write("in.po", Po));
            // After Transform1 each msgstr is in msgid ("" for the header and Two), and Two's old
            // msgid "Two" is now its reference.
            po.Transform1();
            Assert.Equal(new[] { "", "Першы", "" }, po.m_lookup.Select(item => item["msgid"]));
            Assert.Equal("Two", po.m_lookup[2]["reference"]);
            po.Transform7();
            Assert.False(po.m_lookup[0].ContainsKey("msgctxt"));
            Assert.Equal("Two", po.m_lookup[2]["msgctxt"]);
            po.Transform4();
            Assert.Equal("", po.m_lookup[2]["msgstr"]);
            // Transform2 puts the original msgids back, with the header's as null, and returns
            // Першы to msgstr.
            po.Transform2();
            Assert.Equal(new[] { null, "First line\nsay \"hi\"", "Two" }, po.m_lookup.Select(item => item["msgid"]));
            Assert.Equal("Першы", po.m_lookup[1]["msgstr"]);

            // SwapKeys exchanges the two named fields in every entry.
            po.SwapKeys("msgid", "msgstr");
            Assert.Equal("Першы", po.m_lookup[1]["msgid"]);
            Assert.Equal("Two", po.m_lookup[2]["msgstr"]);
        }

        [Fact]
        public void SaveCsvFileWritesTheChosenColumns()
        {
            var po = new poFile();
            po.ReadPoFile(Files.Write("in.po", Po));
            po.Transform3();
            string csv = Files.Write("out.csv", "");
            po.SaveCsvFile(csv);
            // After Transform3, the default output is "reference;msgstr" per entry. The header has
            // an empty reference, and its "\n" is written as a backslash and an n.
            Assert.Equal(new[] { ";Language: be\\n", "Token_One;Першы", "Token_Two;" }, File.ReadAllLines(csv));
            // Naming the columns and a tab separator overwrites the same file. Row 1 becomes
            // msgstr and flag.
            po.SaveCsvFile(csv, "msgstr, flag", "\t");
            Assert.Equal("Першы\tfuzzy", File.ReadAllLines(csv)[1]);
        }
    }
}
