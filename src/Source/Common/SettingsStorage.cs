/*
 * Holds process-wide static settings: the Steam folder, the target language, a download address
 * set by Init, and the relative file stems that the patcher joins with the language.
 */
namespace SteamConverter.Source.Common {
	public static class SettingsStorage {
		/// <summary>
		/// Stays null until Steam detection succeeds, and Patch returns early while it is null.
		/// </summary>
		public static string dir_steam { get; set; }
		public static string lang_targ { get; set; }
		public static string download_link { get; set; }

		public static void Init() {
			lang_targ = "russian";
			download_link = "http://translate.example/download/valve-steam-client/be.zip";
		}

		public static string[] files = {
			"friends/trackerui",
			"public/steambootstrapper",
			"public/steamclean",
			"public/steamui",
			"resource/overlay",
			"resource/platform",
			"resource/vgui",
			"servers/serverbrowser",
			"steam/cached/steamui_postlogon",
			"tenfoot/resource/localization/tenfoot"
		};
	}
}
