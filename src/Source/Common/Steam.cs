using System;
using System.IO;
using Microsoft.Win32;

namespace SteamConverter.Source.Common {
	public static class Steam {

		// checks that specified path is correct and has Steam binary in it
		public static bool CheckSteam(string InstallPath) {
			// a null path gives false, so DetectSteam can pass an unset dir straight in; either
			// launcher is enough.
			if (InstallPath != null && (File.Exists(Path.Combine(InstallPath, "Steam.exe")) || File.Exists(Path.Combine(InstallPath, "steam.sh")))) {
				return true;
			}

			return false;
		}

		public static bool DetectSteam() {
			string dir = null;

			// the first existing directory wins, so the order below sets which install is used.
			if (Platform.IsUnix()) // unix
			{
				// first try default locations for unix
				// current user home is $HOME
				// steam folder is $HOME/.steam/
				// default steam directory is $HOME/.local/share/Steam/ ($HOME/.local/share/steam is symlink to $HOME/.steam/steam, so its safe to use same variable using)
				if (Directory.Exists(Environment.GetEnvironmentVariable("HOME") + "/.local/share/Steam")) {
					dir = Environment.GetEnvironmentVariable("HOME") + "/.local/share/Steam";
				// second try more broad locations
				} else if (Directory.Exists(Environment.GetEnvironmentVariable("HOME") + "/.steam")) {
					dir = Environment.GetEnvironmentVariable("HOME") + "/.steam";
				} else if (Directory.Exists("/Applications/Steam.app/Contents/MacOS/")) {
					dir = "/Applications/Steam.app/Contents/MacOS/";
				} else if (Directory.Exists("/home/steam/.local/share/Steam")) {
					dir = "/home/steam/.local/share/Steam";
				}
			// if its windows
			} else {
					// the key or SteamPath value may be missing, which leaves dir null and fails
					// the check.
					RegistryKey steamKey = Registry.CurrentUser.OpenSubKey("Software\\Valve\\Steam");
					if (steamKey != null) {
						dir = (string)steamKey.GetValue("SteamPath");
					}
			}
			if (CheckSteam(dir)) {
				Console.WriteLine("Common.Steam.DetectSteam()->Steam found:" + dir);
				// dir_steam is set only here and only on success, so a null value in Patcher means
				// detection failed or never ran.
				SettingsStorage.dir_steam = dir;
				return true;
			} else {
				Console.WriteLine("Common.Steam.DetectSteam()->Steam not found");
				return false;
			}
		}
	}
}
