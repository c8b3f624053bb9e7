using System.IO;
using SteamConverter.Source.Common;
using Xunit;

// the tests share SettingsStorage and HOME, so they run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SteamConverter.Tests
{
    static class Files
    {
        // writes text to dir/name, making its folders; returns the path
        public static string Write(string dir, string name, string text)
        {
            string path = Path.Combine(dir, name);
            // CreateDirectory also makes missing parents and is harmless when they exist, so
            // nested names work.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Callers use only the returned path.
        /// </summary>
        public static string Write(string name, string text)
        {
            return Write(Platform.GetTemporaryDirectory(), name, text);
        }
    }
}
