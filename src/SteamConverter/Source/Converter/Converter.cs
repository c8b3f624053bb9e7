/*
 * Installs and removes converted language files in SettingsStorage.dir_steam, one per name in
 * SettingsStorage.files, naming each from that name plus the lowercased SettingsStorage.lang_targ.
 * Po2steam reads <name>.po files from a given folder through poFile and writes them with
 * app_steamFile; Delete removes <name>_<lang>.txt files. Both catch any exception, print it with
 * the method name, and skip the remaining names.
 */
using System;
using System.IO;
using SteamConverter.Source.Common;

namespace SteamConverter.Source.Converter
{
    public static class Converter
    {
        public static void Delete()
        {
            try
            {
                // Find file
                string dir_steam = SettingsStorage.dir_steam;
                string file_steam;
                foreach (string item in SettingsStorage.files)
                {
                    file_steam = Path.Combine(
                            dir_steam,
                            item + "_"
                            + SettingsStorage.lang_targ.ToLower()
                            + ".txt"
                        );
                    // Missing files are skipped, so running Delete twice does not throw.
                    if (File.Exists(file_steam))
                    {
                        // Delete file
                        File.Delete(file_steam);
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Converter.Converter.Delete()->" + e.Message);
            }
        }

        public static void Po2steam(string dir_from)
        {
            try
            {

                // Convert .po to steam
                Polibsharp.poFile po;
                Polibsharp.app_steamFile steam;
                string dir_steam = SettingsStorage.dir_steam;

                foreach (string item in SettingsStorage.files)
                {
                    // parse .po file 
                    po = new Polibsharp.poFile();
                    po.ReadPoFile(Path.Combine(dir_from, item + ".po"));
                    // Transform3 makes each entry's reference comment its msgid, then Transform5
                    // drops entries with no translation, so only translated entries are passed on.
                    po.Transform3();
                    po.Transform5();

                    // convert to steam lang-file
                    steam = new Polibsharp.app_steamFile();
                    steam.ReadPoObject(po, true);
                    // For name "ui" and lang_targ "Russian" the output is
                    // dir_steam/ui_russian.steam.
                    steam.SaveFile(Path.Combine(dir_steam,
                                                item + "_"
                                                + SettingsStorage.lang_targ.ToLower()
                                                + ".steam"),
                                            SettingsStorage.lang_targ);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Converter.Converter.Po2steam()->" + e.Message);
            }
        }
    }
}
