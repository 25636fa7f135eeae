/*
 * Checks IniFile against real temp files: reads fall back to the given default for a missing key,
 * section or file, and a write changes one key in place without disturbing the others.
 */
using System.IO;
using Xunit;

namespace AutoUTorrent.Tests
{
    public class IniFileTests
    {
        [Fact]
        public void ReadGivesTheDefaultForAMissingFileSectionOrKey()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "[UI]", "User=bob" });
            var iniFile = new IniFile(path);

            Assert.Equal("bob", iniFile.IniReadValue("UI", "User", "admin"));
            Assert.Equal("password", iniFile.IniReadValue("UI", "Password", "password"));
            Assert.Equal("admin", iniFile.IniReadValue("Idle", "User", "admin"));
            File.Delete(path);
            // After the file is deleted the read returns the default, so a value read earlier is
            // not kept.
            Assert.Equal("admin", iniFile.IniReadValue("UI", "User", "admin"));
        }

        [Fact]
        public void WriteUpdatesOneKeyInItsSectionAndKeepsTheOthers()
        {
            string path = Path.GetTempFileName();
            var iniFile = new IniFile(path);

            iniFile.IniWriteValue("Idle", "UploadSpeed", "1");
            iniFile.IniWriteValue("Busy", "UploadSpeed", "3");
            iniFile.IniWriteValue("Idle", "DownloadSpeed", "2");
            iniFile.IniWriteValue("Idle", "UploadSpeed", "9");

            Assert.Equal("9", iniFile.IniReadValue("Idle", "UploadSpeed", ""));
            Assert.Equal("2", iniFile.IniReadValue("Idle", "DownloadSpeed", ""));
            Assert.Equal("3", iniFile.IniReadValue("Busy", "UploadSpeed", ""));
            // Two section headers plus three keys give 5 lines, which means the second write to
            // Idle UploadSpeed replaced its line instead of adding another.
            Assert.Equal(5, File.ReadAllLines(path).Length);
            File.Delete(path);
        }
    }
}
