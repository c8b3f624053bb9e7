using System.IO;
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
            mo.ReadPoFile(Files.Write("in.po", PoFileTests.Po));
            string saved = Files.Write("out.mo", "");
            mo.SaveMoFile(saved);

            var again = new moFile();
            again.ReadMoFile(saved);
            Assert.Equal(mo.m_lookup, again.m_lookup);
            Assert.Equal("Першы", again.m_lookup["First line\nsay \"hi\""]);

            var po = new poFile();
            po.ReadMoFile(saved);
            Assert.Equal("Two", po.m_lookup[2]["msgid"]);
            Assert.Equal("", po.m_lookup[2]["msgstr"]);
        }

        [Fact]
        public void FileWithWrongMagicNumberHasNoEntries()
        {
            var mo = new moFile();
            mo.ReadMoFile(Files.Write("bad.mo", "not a .mo file, just some text"));
            Assert.Empty(mo.m_lookup);
        }
    }
}
