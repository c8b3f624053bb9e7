/*
 * Steam.CheckSteam returns true for a folder holding steam.sh or Steam.exe. It returns false for
 * an empty folder and for null.
 */
using System.IO;
using SteamConverter.Source.Common;
using Xunit;

namespace SteamConverter.Tests
{
    public class SteamTests
    {
        [Fact]
        public void CheckSteamTakesAFolderWithTheSteamProgramOnly()
        {
            Assert.True(Steam.CheckSteam(Path.GetDirectoryName(Files.Write("steam.sh", ""))));
            Assert.True(Steam.CheckSteam(Path.GetDirectoryName(Files.Write("Steam.exe", ""))));
            Assert.False(Steam.CheckSteam(Platform.GetTemporaryDirectory()));
            Assert.False(Steam.CheckSteam(null));
        }
    }
}
