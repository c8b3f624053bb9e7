/*
 * Runs the built SteamConverter.exe under mono as a separate process, with no DISPLAY, a temporary
 * HOME and an http_proxy that points at a local Python server started from the stubs folder. It
 * then checks what the program prints and the files it leaves in the Steam folder. Run picks a
 * free port, starts the server and waits until it accepts connections. It then runs the program,
 * requires exit code 0 and kills the server in every case. One test fills HOME with a copy of
 * stubs/steam, and the other leaves HOME empty.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SteamConverter.Source.Common;
using Xunit;

namespace SteamConverter.Tests
{
    // the built program in console mode (no DISPLAY) against the stand-ins in stubs/
    public class ConsoleModeTests
    {
        /// <summary>
        /// Walks up the parent folders from the test assembly's folder until one of them holds a
        /// "stubs" folder, and returns the path of that stubs folder.
        /// </summary>
        static string Stubs()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return Path.Combine(dir, "stubs");
        }

        static string Run(string home)
        {
            // Port 0 lets the OS choose a free loopback port. The listener is stopped at once so
            // that the Python server can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = Process.Start(new ProcessStartInfo("python3", $"{Stubs()}/translate-server.py {port}") { UseShellExecute = false });
            try
            {
                // Tries up to 100 times, 100 ms apart (about 10 s), so that the program does not
                // start before the server listens. If no connection succeeds, the loop just ends
                // and the program runs anyway.
                for (int i = 0; i < 100; i++)
                {
                    try { new TcpClient("127.0.0.1", port).Close(); break; }
                    catch (SocketException) { Thread.Sleep(100); }
                }
                var start = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SteamConverter.exe"))
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                };
                // With DISPLAY removed, Platform.IsXRun is false for the child. HOME sends it to
                // the temporary folder, and http_proxy routes its HTTP requests to the local
                // server.
                start.EnvironmentVariables.Remove("DISPLAY");
                start.EnvironmentVariables["HOME"] = home;
                start.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + port;
                using (var program = Process.Start(start))
                {
                    // Standard output is read to its end before WaitForExit, so a full pipe cannot
                    // block the child while the test waits for it to exit.
                    string output = program.StandardOutput.ReadToEnd();
                    program.WaitForExit();
                    Assert.Equal(0, program.ExitCode);
                    return output;
                }
            }
            finally
            {
                // The kill sits in finally, so the server also stops when starting the program or
                // the exit-code assertion fails.
                server.Kill();
            }
        }

        [Fact]
        public void InstallReplacesEveryFileWithItsPaddedTranslation()
        {
            // Copies every file under stubs/steam into HOME/.local/share/Steam and keeps its
            // relative path; the Substring drops the source folder and its separator.
            string home = Platform.GetTemporaryDirectory();
            string steam = Path.Combine(home, ".local/share/Steam");
            string original = Path.Combine(Stubs(), "steam");
            foreach (string file in Directory.GetFiles(original, "*", SearchOption.AllDirectories))
                Files.Write(steam, file.Substring(original.Length + 1), File.ReadAllText(file));

            // All five progress lines must appear together and in this order, each one ending in
            // "\n".
            Assert.Contains("Downloading...\nUnpacking...\nConverting...\nPatching...\nDone!\n", Run(home));

            Func<string, string> read = name => File.ReadAllText(Path.Combine(steam, name + "_russian.txt"));
            foreach (string name in SettingsStorage.files)
            {
                // Each installed _russian.txt must keep the byte length of its copy in stubs.
                // After trailing spaces are trimmed it must end in "}\n\n", and no _russian.steam
                // may remain beside it.
                Assert.Equal(new FileInfo(Path.Combine(original, name + "_russian.txt")).Length,
                             new FileInfo(Path.Combine(steam, name + "_russian.txt")).Length);
                Assert.EndsWith("}\n\n", read(name).TrimEnd(' '));
                Assert.False(File.Exists(Path.Combine(steam, name + "_russian.steam")));
            }
            // Each prefix ends with "\n\n" and then one space, so the translated text must be
            // followed by space padding.
            Assert.StartsWith("\"lang\"\n{\n\"Language\"\t\"russian\"\n\"Tokens\"\n{\n\"Friends_Title\"\t\"Сябры\"\n\"Friends_Online\"\t\"У сетцы\"\n}\n}\n\n ",
                              read("friends/trackerui"));
            Assert.StartsWith("\"Language\"\t\"russian\"\n\"Tokens\"\n{\n\"Steam_Library\"\t\"Бібліятэка\"\n\"Steam_Store\"\t\"Крама\"\n}\n\n ",
                              read("public/steamui"));
            Assert.StartsWith("\"tenfoot\"\n{\n\t\"TF_Welcome\"\t\"Вітаем у Big Picture\"\n\t\"TF_PressButton\"\t\"Націсніце кнопку,\\nкаб працягнуць\"\n}\n\n ",
                              read("tenfoot/resource/localization/tenfoot"));
            Assert.DoesNotContain("ServerBrowser_Servers", read("servers/serverbrowser"));
        }

        [Fact]
        public void NothingIsDoneWithoutASteamFolder()
        {
            // A HOME with no Steam folder must still exit with 0, because Run asserts that. It
            // must also report that Steam was not found and never print the download step.
            string output = Run(Platform.GetTemporaryDirectory());
            Assert.Contains("Steam not found", output);
            Assert.DoesNotContain("Downloading...", output);
        }
    }
}
