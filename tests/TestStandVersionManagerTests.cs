/*
 * Tests TestStandVersionManager with a settings folder under the test output and with the error
 * log at its fixed ProgramData path. One test covers an engine failure, and another covers a
 * settings file that is already in place. The last two check that a caller's list is left
 * unchanged and that an empty removal writes no log.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ContentMapper.Utilities;
using Xunit;

#endregion Using Directives

namespace PlatformHandlers.Tests
{
    public class TestStandVersionManagerTests
    {
        private const string ErrorLog = @"C:\ProgramData\National Instruments\RFIC Test Software\TsErrors.log";
        /// <summary>
        /// The trailing separator matches the Program example, where file and folder names are
        /// concatenated onto this path.
        /// </summary>
        private readonly string settingsFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings") + Path.DirectorySeparatorChar;

        /// <summary>
        /// xUnit builds a new instance for every Fact, so this runs before each test.
        /// </summary>
        public TestStandVersionManagerTests()
        {
            // The code expects the log's folder to exist, as an installer would leave it.
            Directory.CreateDirectory(Path.GetDirectoryName(ErrorLog));
            // Each test starts without a log, so any file found afterwards was written by that
            // test alone.
            File.Delete(ErrorLog);
        }

        [Fact]
        public void EngineFailureIsLoggedAndGivesOneNullItem()
        {
            string engineError = "";
            try
            {
                // Captures whatever message this lookup throws (or "" if none), which the log is
                // then expected to repeat.
                Marshal.GetTypeFromCLSID(new Guid("B2794EF6-C0B6-11D0-939C-0020AF68E893"));
            }
            catch (Exception e)
            {
                engineError = e.Message;
            }

            TestStandVersionItem[] items = new TestStandVersionManager(this.settingsFolder).GetTestStandVersions();
            Assert.Equal(new TestStandVersionItem[] { null }, items);
            string[] log = File.ReadAllLines(ErrorLog);
            // The first log line is skipped, and the rest must be the caption followed by that
            // same message.
            Assert.Equal(new[] { "TestStand App", engineError }, log.Skip(1));
        }

        [Fact]
        public void SettingsFileLeftByTheLaunchGivesItemsAndIsDeleted()
        {
            TestStandVersionManager manager = new TestStandVersionManager(this.settingsFolder);
            string settings = this.settingsFolder + "TestStandSettings.ini";
            IniFile iniFile = new IniFile(settings);
            iniFile.IniWriteValue("TestStand", "VersionSupport", "2021,2022");
            // The two lists pair by position: 2021 with false, 2022 with true.
            iniFile.IniWriteValue("TestStand", "ActiveVersionStates", "false,true");

            TestStandVersionItem[] items = manager.GetTestStandVersions();
            Assert.Equal(new[] { "2021", "2022" }, items.Select(item => item.TsVersion));
            Assert.Equal(new[] { false, true }, items.Select(item => item.IsActive));
            // The settings file must be gone after it has been read.
            Assert.False(File.Exists(settings));

            string changed = "";
            // Setting IsActive must raise PropertyChanged with the name "IsActive".
            items[0].PropertyChanged += (sender, e) => changed = e.PropertyName;
            items[0].IsActive = true;
            Assert.Equal("IsActive", changed);
        }

        [Fact]
        public void CheckingSearchDirectoriesLeavesTheCallersListAsItWas()
        {
            List<string> searchDirs = new List<string> { "nirfsg", this.settingsFolder };
            new TestStandVersionManager(this.settingsFolder).CheckSearchDirectories(searchDirs);
            // The check may not modify the list it is given, so both the relative name and the
            // absolute folder remain.
            Assert.Equal(new[] { "nirfsg", this.settingsFolder }, searchDirs);
        }

        [Fact]
        public void RemovingOneEmptyEntryStartsNoEngine()
        {
            new TestStandVersionManager(this.settingsFolder).RemoveSearchDirectories(new List<string> { "" });
            // A list holding a single empty entry must leave no error log behind.
            Assert.False(File.Exists(ErrorLog));
        }
    }
}
