/*
 * Tests the Steam localization text: quoted key/value pairs nested under "lang" and "Tokens", with
 * [english] lines and values that run across lines. app_steamFile and poFile each read it, and a
 * Steam file saved from the .po must read back the same.
 */
using System.IO;
using Polibsharp;
using Xunit;

namespace SteamConverter.Tests
{
    public class SteamFileTests
    {
        /// <summary>
        /// One's value holds a raw newline inside its quotes. "\\S" in this C# literal gives Two a
        /// single backslash.
        /// </summary>
        const string Steam = "\"lang\"\n{\n\t\"Language\"\t\"russian\"\n\t\"Tokens\"\n\t{\n"
            + "\t\t\"One\"\t\"Первая строка\nвторая строка\"\n\t\t\"[english]One\"\t\"First line\nsecond line\"\n"
            + "\t\t\"Two\"\t\"Путь C:\\Steam\"\n\t\t\"[english]Two\"\t\"Path C:\\Steam\"\n\t}\n}\n";

        [Fact]
        public void ReadFileSkipsEnglishLinesAndJoinsMultiLineValues()
        {
            var steam = new app_steamFile();
            steam.ReadFile(Files.Write("trackerui_russian.txt", Steam));
            // Two records, not four, because the [english] lines are skipped.
            Assert.Equal(2, steam.records.Count);
            Assert.Equal("Первая строка\nвторая строка", steam.records["One"]);
            Assert.Equal("Путь C:\\Steam", steam.records["Two"]);

            var po = new poFile();
            po.ReadSteamFile(Files.Write("trackerui_russian.txt", Steam));
            // When poFile reads the Steam file, the backslash comes out doubled, as the .po escape
            // "\\\\".
            Assert.Equal("Путь C:\\\\Steam", po.m_lookup[1]["msgstr"]);
        }

        [Fact]
        public void SavedFileReadsBack()
        {
            var po = new poFile();
            po.ReadSteamFile(Files.Write("trackerui_russian.txt", Steam));
            string saved = Files.Write("po/trackerui_russian.po", "");
            po.SavePoFile(saved);

            var steam = new app_steamFile();
            steam.ReadPoFile(saved);
            // The output goes into a friends subfolder next to the saved .po. With "russian"
            // given, the Language line is written unindented.
            string file = Path.Combine(Path.GetDirectoryName(saved), "friends/trackerui_russian.txt");
            steam.SaveFile(file, "russian");
            Assert.StartsWith("\"lang\"\n{\n\"Language\"\t\"russian\"\n", File.ReadAllText(file));

            var again = new app_steamFile();
            again.ReadFile(file);
            // Rereading the saved file gives the same records, and the multi-line value comes back
            // whole.
            Assert.Equal(steam.records, again.records);
            Assert.Equal("Первая строка\nвторая строка", again.records["One"]);
        }
    }
}
