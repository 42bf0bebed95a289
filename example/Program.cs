/*
 * Exercises the platform handlers the way a configuration tool would, printing each result to the
 * console. It lists the LabVIEW versions that were found and, when one is available, starts the
 * project creation wizard with the first version's executable. It then asks the TestStand manager
 * for its versions, dumping the error log when the first item is null. Last, it creates two
 * folders under the settings folder and passes them to the add, check and remove search-directory
 * calls in that order.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;

#endregion Using Directives

namespace PlatformHandlers.Example
{
    /// <summary>
    /// Calls the library as a configuration tool would and prints what comes back.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            LabviewVersionManager labview = new LabviewVersionManager();
            foreach (string version in labview.LabviewVers)
            {
                Console.WriteLine(version);
            }
            Console.WriteLine(labview.VersionDescription);
            if (labview.IsLabviewAvailable)
            {
                ProjectCreationWizardIF wizard = new ProjectCreationWizardIF();
                // Index 0 is only read inside the IsLabviewAvailable branch; the tests expect that
                // flag to be false when no usable version is registered.
                wizard.LabviewExePath = labview.LabviewVersions[0].exePath;
                wizard.StartProjectCreationWizard();
            }

            // The trailing separator matters because later names are appended by plain
            // concatenation: "...\settings\" + "First" gives "...\settings\First".
            string settingsFolder = Path.Combine(Environment.CurrentDirectory, "settings") + Path.DirectorySeparatorChar;
            TestStandVersionManager testStand = new TestStandVersionManager(settingsFolder);
            Console.WriteLine(testStand.VersionDescription);
            TestStandVersionItem[] items = testStand.GetTestStandVersions();
            // The tests expect an engine failure to produce exactly one null item and an entry in
            // this log, so a null first item is read as failure.
            if (items[0] == null)
            {
                Console.WriteLine("No TestStand version came back. TsErrors.log says:");
                Console.WriteLine(File.ReadAllText(@"C:\ProgramData\National Instruments\RFIC Test Software\TsErrors.log"));
            }
            foreach (TestStandVersionItem item in items)
            {
                // Null entries are skipped here because the failure case returns an array holding
                // a null.
                if (item != null)
                {
                    Console.WriteLine("TestStand " + item.TsVersion + (item.IsActive ? " (active)" : ""));
                }
            }

            string first = Directory.CreateDirectory(settingsFolder + "First").FullName;
            string second = Directory.CreateDirectory(settingsFolder + "Second").FullName;
            testStand.AddSearchDirectories(new List<string> { first, second });
            // Relative folders, then the folder they lie in.
            testStand.CheckSearchDirectories(new List<string> { "First", "Second", settingsFolder });
            testStand.RemoveSearchDirectories(new List<string> { first, second });
            Console.WriteLine("Added, checked and removed search directories " + first + " and " + second);
        }
    }
}
