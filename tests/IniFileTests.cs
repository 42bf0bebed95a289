/*
 * Checks IniFile against a file written from scratch: reading before the file exists, then adding,
 * replacing and reading keys in two sections, and finally writing indexed keys and reading them
 * back.
 */
#region Using Directives

using System;
using System.IO;
using ContentMapper.Utilities;
using Xunit;

#endregion Using Directives

namespace PlatformHandlers.Tests
{
    public class IniFileTests
    {
        [Fact]
        public void WritesReadsAndReplacesKeysInTheirSections()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IniFileTests.ini");
            // Deleting first makes each run start from a missing file, which must read as "".
            File.Delete(path);
            IniFile iniFile = new IniFile(path);
            Assert.Equal("", iniFile.IniReadValue("TestStand", "VersionSupport"));

            iniFile.IniWriteValue("TestStand", "VersionSupport", "2021");
            iniFile.IniWriteValue("TestStand", "ActiveVersionStates", "true");
            iniFile.IniWriteValue("Paths", "New0", "a");
            iniFile.IniWriteValue("TestStand", "VersionSupport", "2021,2022");
            // The replacement of VersionSupport stays on line two, where it was first written, and
            // [Paths] is added after the last TestStand line.
            Assert.Equal(new[] { "[TestStand]", "VersionSupport=2021,2022", "ActiveVersionStates=true", "[Paths]", "New0=a" }, File.ReadAllLines(path));
            Assert.Equal("2021,2022", iniFile.IniReadValue("TestStand", "VersionSupport"));
            // The key exists under [TestStand], but the lookup is limited to the section it is
            // given.
            Assert.Equal("", iniFile.IniReadValue("Paths", "VersionSupport"));
            Assert.Equal("", iniFile.IniReadValue("Missing", "New0"));

            iniFile.IniWriteIndexedValues("Paths", "Conflicts", new[] { @"C:\a", @"C:\b" });
            Assert.Equal(@"C:\a", iniFile.IniReadValue("Paths", "Conflicts0"));
            Assert.Equal(@"C:\b", iniFile.IniReadValue("Paths", "Conflicts1"));
            // Only indexes 0 and 1 were written, so Conflicts2 reads as "", which is where a
            // reader stops.
            Assert.Equal("", iniFile.IniReadValue("Paths", "Conflicts2"));
        }
    }
}
