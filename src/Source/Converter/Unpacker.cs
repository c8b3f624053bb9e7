/*
 * Extracts the archive into the folder and deletes the archive only if extraction succeeded. Any
 * exception is printed with its stack trace and is not rethrown.
 */
using System;
using System.IO;
using System.IO.Compression;

// unpacks zip file and deletes it
namespace SteamConverter.Source.Converter {
	public static class Unpacker {
		public static void UnpackAndDelete(string zipName, string folderName) {
			try {
				ZipFile.ExtractToDirectory(zipName, folderName);
				File.Delete(zipName);
			} catch (Exception e) {
				Console.WriteLine("Converter.Unpacker.UnpackAndDelete()-> ");
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);
				Console.WriteLine("=====================");
			}
		}
	}
}
