/*
 * Reads a .po into app_mnbFile, saves it and reads the result back into a second app_mnbFile and
 * into a poFile. Both must match the original records and keep their order.
 */
using Polibsharp;
using Xunit;

namespace SteamConverter.Tests
{
    public class MnbFileTests
    {
        [Fact]
        public void SavedFileReadsBack()
        {
            var mnb = new app_mnbFile();
            mnb.ReadPoFile(Files.Write("in.po", "msgid \"str_hello\"\nmsgstr \"Прывітанне|свет\"\n\nmsgid \"str_bye\"\nmsgstr \"Бывай\"\n"));
            string saved = Files.Write("game_strings.csv", "");
            mnb.SaveFile(saved);

            var again = new app_mnbFile();
            again.ReadFile(saved);
            Assert.Equal(mnb.records, again.records);
            // The "|" inside the value must survive the save and the reread unchanged.
            Assert.Equal("Прывітанне|свет", again.records["str_hello"]);

            var po = new poFile();
            po.ReadMnbFile(saved);
            // Index 1 is str_bye, so ReadMnbFile keeps the order of the file.
            Assert.Equal("str_bye", po.m_lookup[1]["msgid"]);
        }
    }
}
