/*
 * Calls Patcher.Patch and Converter.Delete directly on a temporary folder set as
 * SettingsStorage.dir_steam. Before that, SettingsStorage.Init resets the settings that every test
 * shares.
 */
using System.IO;
using SteamConverter.Source.Common;
using SteamConverter.Source.Converter;
using Xunit;

namespace SteamConverter.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void PatchPadsToTheOriginalAndLeavesAFileWithoutOriginal()
        {
            string dir = Platform.GetTemporaryDirectory();
            SettingsStorage.Init();
            SettingsStorage.dir_steam = dir;
            // Each .txt is paired with a .steam of the same base name. The .steam holds the new
            // text; vgui has only a .steam.
            string trackerui = Files.Write(dir, "friends/trackerui_russian.txt", new string('x', 20));
            Files.Write(dir, "friends/trackerui_russian.steam", "short");
            string steamui = Files.Write(dir, "public/steamui_russian.txt", "ab");
            Files.Write(dir, "public/steamui_russian.steam", "longer");
            string vgui = Files.Write(dir, "resource/vgui_russian.steam", "orphan");

            Patcher.Patch();

            // The .steam text is written with "\n" and padded with spaces up to the old .txt
            // length: 20 − ("short\n" = 6) = 14 spaces.
            Assert.Equal("short\n" + new string(' ', 14), File.ReadAllText(trackerui));
            // When the new text ("longer", 6) is longer than the old .txt ("ab", 2), it is written
            // as it is, with no newline and no padding.
            Assert.Equal("longer", File.ReadAllText(steamui));
            Assert.False(File.Exists(Path.ChangeExtension(trackerui, ".steam")));
            // A .steam with no matching .txt stays in place, and no .txt is made from it.
            Assert.Equal("orphan", File.ReadAllText(vgui));
            Assert.False(File.Exists(Path.ChangeExtension(vgui, ".txt")));
        }

        [Fact]
        public void DeleteRemovesOnlyTheChosenLanguage()
        {
            string dir = Platform.GetTemporaryDirectory();
            SettingsStorage.Init();
            SettingsStorage.dir_steam = dir;
            SettingsStorage.lang_targ = "german";
            string german = Files.Write(dir, "resource/vgui_german.txt", "");
            string russian = Files.Write(dir, "resource/vgui_russian.txt", "");
            string tenfoot = Files.Write(dir, "tenfoot/resource/localization/tenfoot_german.txt", "");

            Converter.Delete();

            // German files go in both resource and tenfoot/resource/localization, while the
            // russian file is kept.
            Assert.False(File.Exists(german));
            Assert.False(File.Exists(tenfoot));
            Assert.True(File.Exists(russian));
        }
    }
}
