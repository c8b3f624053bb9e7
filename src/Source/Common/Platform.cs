using System;
using System.IO;

namespace SteamConverter.Source.Common {
	public static class Platform {
		// Linux and macOS; older Mono reports Unix as 128
		public static bool IsUnix() {
			int p = (int)Environment.OSVersion.Platform;
			return p == (int)PlatformID.Unix || p == (int)PlatformID.MacOSX || p == 128;
		}

		// there is an X display to open the window on
		public static bool IsXRun() {
			return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"));
		}

		// makes a new, empty folder under the system's temp path
		public static string GetTemporaryDirectory() {
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
