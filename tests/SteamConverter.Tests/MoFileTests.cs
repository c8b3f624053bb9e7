/*
 * Checks that moFile saves a .mo from .po input, and that moFile and poFile read it back to the
 * same lookup. It also checks that a file with a wrong magic number gives no entries.
 */
using System.IO;
using System.Linq;
using Polibsharp;
using Xunit;

namespace SteamConverter.Tests
{
    public class MoFileTests
    {
        [Fact]
        public void SavedMoFileReadsBack()
        {
            var mo = new moFile();
            mo.ReadPoFile(Files.Write("in.po", PoFileTests.Po + "\n\nmsgid \"Path\"\nmsgstr \"C:\\\\temp\\\\new\"\n"));
            // "\\\\" in the C# literal is "\\" in the .po, and reading turns that into one
            // backslash.
            Assert.Equal(@"C:\temp\new", mo.m_lookup["Path"]);
            string saved = Files.Write("out.mo", "");
            mo.SaveMoFile(saved);

            // read while another reader holds the file open
            var again = new moFile();
            // File.OpenRead keeps a read handle open for the whole ReadMoFile call.
            using (File.OpenRead(saved))
                again.ReadMoFile(saved);
            Assert.Equal(mo.m_lookup, again.m_lookup);
            Assert.Equal("Першы", again.m_lookup["First line\nsay \"hi\""]);

            // the originals are saved in sorted order, as gettext looks them up
            var po = new poFile();
            po.ReadMoFile(saved);
            // Ordinal sort: the empty header msgid comes first, then "First line…", "Path" and
            // "Two".
            Assert.Equal(new[] { "", "First line\nsay \"hi\"", "Path", "Two" }, po.m_lookup.Select(item => item["msgid"]));
            // The empty msgstr of "Two" in the .po comes back as an empty string and is not
            // dropped.
            Assert.Equal("", po.m_lookup[3]["msgstr"]);
        }

        [Fact]
        public void FileWithWrongMagicNumberHasNoEntries()
        {
            var mo = new moFile();
            // Plain text, so its first four bytes are not a .mo magic number.
            mo.ReadMoFile(Files.Write("bad.mo", "not a .mo file, just some text"));
            Assert.Empty(mo.m_lookup);
        }
    }
}
