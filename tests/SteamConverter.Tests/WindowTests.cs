/*
 * Opens MainWindow the way Start prepares it: HOME redirected, settings reset, Steam detected,
 * then Show. The tests check label texts, that the buttons are enabled only when a Steam folder is
 * found, and that a combo choice is written to SettingsStorage.lang_targ. They also check that the
 * first menu item runs xdg-open. HOME and PATH are changed for the whole process.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SteamConverter.Source.Common;
using SteamConverter.Source.Windows;
using Xunit;

namespace SteamConverter.Tests
{
    // the window as Program.Main opens it; needs an X display (xvfb-run)
    public class WindowTests
    {
        static MainWindow Start(string home)
        {
            // HOME is changed process-wide and not restored. dir_steam is cleared after Init, and
            // the first test expects DetectSteam to find HOME/.local/share/Steam.
            Environment.SetEnvironmentVariable("HOME", home);
            SettingsStorage.Init();
            SettingsStorage.dir_steam = null;
            Steam.DetectSteam();
            var window = new MainWindow();
            window.Show();
            return window;
        }

        static T Find<T>(Form window, string name) where T : Control
        {
            // Searches child controls at every depth by Name and takes the first match. With no
            // match, indexing the empty array throws.
            return (T)window.Controls.Find(name, true)[0];
        }

        [Fact]
        public void ShowsTheDetectedSteamFolderAndTheLanguageToReplace()
        {
            string home = Platform.GetTemporaryDirectory();
            // An empty steam.sh is enough, as in SteamTests.
            Files.Write(home, ".local/share/Steam/steam.sh", "");
            using (var window = Start(home))
            {
                Assert.Equal("Language to replace:", Find<Label>(window, "label_langtoreplace").Text);
                Assert.Equal("Steam directory:", Find<Label>(window, "label_dir_steam").Text);
                Assert.Equal("Install", Find<Button>(window, "button_install").Text);
                Assert.Equal("Uninstall", Find<Button>(window, "button_uninstall").Text);
                Assert.Equal("Browse", Find<Button>(window, "button_browse").Text);
                Assert.Equal(home + "/.local/share/Steam", Find<Label>(window, "label_dir_steam_val").Text);
                Assert.True(Find<Button>(window, "button_install").Enabled);
                Assert.True(Find<Button>(window, "button_uninstall").Enabled);
                // The default target language is russian. Choosing index 1 must change the setting
                // at once, to bulgarian.
                Assert.Equal("russian", SettingsStorage.lang_targ);

                Find<ComboBox>(window, "combo_lang").SelectedIndex = 1;
                Assert.Equal("bulgarian", SettingsStorage.lang_targ);
            }
        }

        [Fact]
        public void WithoutSteamTheButtonsAreDisabled()
        {
            using (var window = Start(Platform.GetTemporaryDirectory()))
            {
                // With nothing detected, the label shows the not-found text and both action
                // buttons are disabled.
                Assert.Equal("Steam not found!", Find<Label>(window, "label_dir_steam_val").Text);
                Assert.False(Find<Button>(window, "button_install").Enabled);
                Assert.False(Find<Button>(window, "button_uninstall").Enabled);
            }
        }

        [Fact]
        public void TheMenuItemOpensTheSite()
        {
            // an xdg-open of the test's own records what the browser would be given
            string bin = Platform.GetTemporaryDirectory();
            string opened = Path.Combine(bin, "opened");
            // Writes a shell script named xdg-open that echoes its first argument into "opened".
            // chmod makes it executable, and putting bin first in PATH makes it win over any
            // system xdg-open.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                using (var window = Start(Platform.GetTemporaryDirectory()))
                    window.MainMenuStrip.Items[0].PerformClick();
                // The script may finish after the click returns, so the test waits up to about 10
                // s for the file.
                for (int i = 0; i < 100 && !File.Exists(opened); i++)
                    Thread.Sleep(100);
                // echo adds the trailing "\n".
                Assert.Equal("http://converter-site.example/\n", File.ReadAllText(opened));
            }
            finally
            {
                // PATH is process-wide, so it is restored even when the assertion fails.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
