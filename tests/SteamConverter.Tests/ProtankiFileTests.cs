/*
 * Reads a .po into app_protankiFile, saves a .yml and reads it back. The lookup must match,
 * including a tab, a backslash and a colon inside values, and poFile.ReadYmlFile must return the
 * first value as msgstr.
 */
using Polibsharp;
using Xunit;

namespace SteamConverter.Tests
{
    public class ProtankiFileTests
    {
        [Fact]
        public void SavedFileReadsBack()
        {
            var yml = new app_protankiFile();
            // The .po holds the escapes \t and \\. The checks after the reload expect a real tab
            // and a single backslash.
            yml.ReadPoFile(Files.Write("in.po", "msgid \"battle.start\"\nmsgstr \"Бой: пачатак\"\n\nmsgid \"battle.end\"\nmsgstr \"Канец\\tбою\"\n\nmsgid \"battle.log\"\nmsgstr \"C:\\\\temp\"\n"));
            string saved = Files.Write("be.yml", "");
            yml.SaveYmlFile(saved);

            var again = new app_protankiFile();
            again.ReadYmlFile(saved);
            Assert.Equal(yml.m_lookup, again.m_lookup);
            Assert.Equal("Канец\tбою", again.m_lookup["battle.end"]);
            Assert.Equal(@"C:\temp", again.m_lookup["battle.log"]);

            var po = new poFile();
            po.ReadYmlFile(saved);
            Assert.Equal("Бой: пачатак", po.m_lookup[0]["msgstr"]);
        }
    }
}
