#region Using Directives

using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using Xunit;

#endregion Using Directives

namespace PlatformHandlers.Tests
{
    public class LabviewTests
    {
        private const string LabviewKey = @"SOFTWARE\National Instruments\LabVIEW";

        [Fact]
        public void FindsRegisteredVersionsWhosePathIsSet()
        {
            // Passing false lets the delete go ahead quietly when the key is absent, so the first
            // run does not fail.
            Registry.LocalMachine.DeleteSubKeyTree(LabviewKey, false);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(LabviewKey + @"\23.0"))
            {
                key.SetValue("Path", "/opt/labview23/labview");
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(LabviewKey + @"\22.0"))
            {
                // "NONE" is expected to exclude 22.0; key 23.0 becomes the single entry "LabVIEW
                // 2023 (64bit)" with the bitness given to the constructor.
                key.SetValue("Path", "NONE");
            }
            LabviewVersionManager manager = new LabviewVersionManager("64bit");
            Assert.Equal(new[] { "LabVIEW 2023 (64bit)" }, manager.LabviewVers);
            Assert.Equal("/opt/labview23/labview", manager.LabviewVersions.Single().exePath);
            Assert.True(manager.IsLabviewAvailable);

            // The key exists at this point, so the throwing overload is used, and the manager must
            // then report the fallback message.
            Registry.LocalMachine.DeleteSubKeyTree(LabviewKey);
            manager = new LabviewVersionManager("64bit");
            Assert.Equal(new[] { "No supported LabVIEW version found." }, manager.LabviewVers);
            Assert.False(manager.IsLabviewAvailable);
        }

        [Fact]
        public void WizardStartsLabviewWithItsPreferencesAndVi()
        {
            string install = CopyStandIn();
            string scripting = install + @"\ProjectTemplates\Source\RFIC\Test Automation\scripting\";
            string record = Path.Combine(install, "arguments.txt");
            File.Delete(record);
            ProjectCreationWizardIF wizard = new ProjectCreationWizardIF();
            wizard.LabviewExePath = Path.Combine(install, "labview");
            wizard.StartProjectCreationWizard();
            // The record may appear only after the call returns, so the test polls for it, up to
            // 100 times 100 ms, or ten seconds.
            for (int i = 0; i < 100 && !File.Exists(record); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(new[] { "-pref", scripting + "LabVIEW.ini", scripting + "AutorunRficProjDialog.vi" }, File.ReadAllLines(record));

            File.Delete(record);
            File.Delete(scripting + "AutorunRficProjDialog.vi");
            // With the VI removed, the wizard must throw before anything is launched.
            ArgumentException error = Assert.Throws<ArgumentException>(() => wizard.StartProjectCreationWizard());
            Assert.Equal("No RFIC support for selected LabVIEW version installed.", error.Message);
            // The one-second wait gives a wrongly started process time to write its record before
            // the test checks that it did not.
            Thread.Sleep(1000);
            Assert.False(File.Exists(record));
        }

        private static string CopyStandIn()
        {
            string source = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test's base directory until it reaches a folder that holds
            // stubs\LabVIEW.
            while (!Directory.Exists(Path.Combine(source, "stubs", "LabVIEW")))
            {
                source = Path.GetDirectoryName(source.TrimEnd(Path.DirectorySeparatorChar));
            }
            source = Path.Combine(source, "stubs", "LabVIEW");
            string install = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LabVIEW");
            if (Directory.Exists(install))
            {
                // File.Copy below does not overwrite, so an earlier copy is removed first; this
                // also brings back the VI that the wizard test deletes.
                Directory.Delete(install, true);
            }
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // The substring keeps the relative path with its leading separator, for example
                // "\labview" appended to install.
                string copy = install + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return install;
        }
    }
}
