/*
 * Works through every listed stem for the target language, pairing its .steam file with the .txt
 * file beside it. Init and detection must run first so that the folder and language are set. A
 * failure on one stem is logged, and the loop moves on to the next.
 */
using System;
using System.IO;

// pads each converted file with whitespace up to the original file's length and puts it in place of the original
namespace SteamConverter.Source.Converter {
	public static class Patcher {
		public static void Patch() {
			if (Common.SettingsStorage.dir_steam == null) {
				Console.WriteLine("Converter.PatcherPatch()->Steam directory not defined");
				return;
			}

			foreach (string file in Common.SettingsStorage.files) {
				try {
					var destFile = new FileInfo(Common.SettingsStorage.dir_steam + "/" + file + "_" + Common.SettingsStorage.lang_targ  + ".txt");
					var patchFile = new FileInfo(Common.SettingsStorage.dir_steam + "/" + file + "_" + Common.SettingsStorage.lang_targ  + ".steam");

					// FileInfo.Length throws if either file is missing, so that stem goes to the
					// catch before anything on disk has changed.
					int destLen = (int) destFile.Length;
					int patchLen = (int) patchFile.Length;

					using (var fileStream = new System.IO.FileStream(Common.SettingsStorage.dir_steam + "/" + file + "_" + Common.SettingsStorage.lang_targ  + ".steam", FileMode.Append)) {
						// Example: a 100-byte original and a 90-byte converted file give 10 bytes,
						// a newline then nine spaces. When the converted file is as long or
						// longer, nothing is appended.
						if ((destLen - patchLen) > 0) {
							Byte[] whiteSpace = new Byte[(destLen - patchLen)];

							whiteSpace[0] = 10;

							if (whiteSpace.Length > 1) {
								for (int i = 1; i < whiteSpace.Length; i++) {
									whiteSpace[i] = 32;
								}
							}

							fileStream.Write(whiteSpace, 0, whiteSpace.Length);
						}
					}

					// Deleting first is required, since File.Move fails when the target name
					// already exists.
					File.Delete(Common.SettingsStorage.dir_steam + "/" + file + "_" + Common.SettingsStorage.lang_targ + ".txt");
					File.Move(Common.SettingsStorage.dir_steam + "/" + file + "_" + Common.SettingsStorage.lang_targ + ".steam", Common.SettingsStorage.dir_steam + "/" + file + "_" + Common.SettingsStorage.lang_targ + ".txt");
				} catch (Exception e) {
					Console.WriteLine("Converter.PatcherPatch()->" + e.Message);
				}
			}
		}
	}
}
