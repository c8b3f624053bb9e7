/*
 * Reads a .po into app_xvmFile, saves a .xc and reads it back into a second app_xvmFile and a
 * poFile. Escaped quotes and a "\n" inside a value must survive the round trip.
 */
using Polibsharp;
using Xunit;

namespace SteamConverter.Tests
{
    public class XvmFileTests
    {
        [Fact]
        public void SavedFileReadsBack()
        {
            var xvm = new app_xvmFile();
            xvm.ReadPoFile(Files.Write("in.po", "msgid \"Press \\\"OK\\\", then\"\nmsgstr \"Націсніце \\\"OK\\\", потым\"\n\n"
                + "msgid \"Two lines\"\nmsgstr \"Радок \\\"1\\\"\\nРадок 2\"\n"));
            string saved = Files.Write("be.xc", "");
            xvm.SaveXcFile(saved);

            var again = new app_xvmFile();
            again.ReadXcFile(saved);
            Assert.Equal(xvm.records, again.records);

            var po = new poFile();
            po.ReadXcFile(saved);
            // poFile.ReadXcFile puts the key into msgctxt. It unescapes the value: \" becomes a
            // quote and \n a newline.
            Assert.Equal("Two lines", po.m_lookup[1]["msgctxt"]);
            Assert.Equal("Радок \"1\"\nРадок 2", po.m_lookup[1]["msgstr"]);
        }
    }
}
