/*
 * Starts the converter: settings are initialised and the install directory detected first, then
 * either the Windows Forms window runs or the same download, unpack, convert and patch steps run
 * once on the console.
 */
using System;
using System.Windows.Forms;
using SteamConverter.Source.Windows;
using SteamConverter.Source.Common;
using SteamConverter.Source.Converter;

namespace SteamConverter.Source
{
    public static class Program
    {
        /// <summary>
        /// Точка входа в приложение.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            SettingsStorage.Init();
            Steam.DetectSteam();

            // The window is used when Platform.IsUnix is false, or when it is true and
            // Platform.IsXRun is also true; every other case uses console mode.
            if (!Platform.IsUnix() || (Platform.IsUnix() && Platform.IsXRun()))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainWindow());
            }
            else
            {
                // A null dir_steam means no directory was found, so console mode exits without
                // output.
                if (SettingsStorage.dir_steam != null)
                {
                    string dir_temp = Platform.GetTemporaryDirectory();
                    Console.WriteLine("Downloading...");
                    Downloader.Download(
                            SettingsStorage.download_link,
                            System.IO.Path.Combine(dir_temp+"/", "temp.zip")
                        );
                    Console.WriteLine("Unpacking...");
                    // Order matters: the zip is unpacked into dir_temp, and Po2steam reads its .po
                    // files from that same folder.
                    Unpacker.UnpackAndDelete(
                              System.IO.Path.Combine(dir_temp + "/", "temp.zip"),
                              dir_temp
                        );
                    Console.WriteLine("Converting...");
                    Converter.Converter.Po2steam(dir_temp);
                    Console.WriteLine("Patching...");
                    Converter.Patcher.Patch();
                    Console.WriteLine("Done!");
                }
            }
        }
    }
}
