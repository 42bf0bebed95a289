/*
 * Detects installed LabVIEW versions through the registry, starts a LabVIEW-based project wizard,
 * and queries and edits the TestStand engine's search directories. LabviewVersionManager probes
 * the registry when it is constructed and builds display strings from what it finds.
 * TestStandVersionManager never keeps an Engine object itself. Each TestStand operation runs a
 * static callback through LaunchProtected, and the callbacks that report results write them to ini
 * files in the directory given to the constructor. The instance methods then read those files
 * back, and each file is deleted before or after use so results from an earlier run are never
 * read.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using NationalInstruments.TestStand.Utility;
using NationalInstruments.TestStand.Interop.API;
using ContentMapper.Utilities;

#endregion Using Directives

namespace PlatformHandlers
{
    /// <summary>
    /// Call GetAvailableLabViewVersions before InitializeVersionStates, as both constructors do,
    /// because the display list is built from LabviewVersions.
    /// </summary>
    public class LabviewVersionManager
    {
        /// <summary>
        /// Holds one detected installation. version stays null when the registry had no usable Path
        /// value, and callers treat a null version as "not installed".
        /// </summary>
        public struct LVversions
        {
            public string version;
            public string exePath;
            public string versionbitness;
        }

        /// <summary>
        /// Display strings shown to the user, for example "LabVIEW 2021 (64bit)".
        /// InitializeVersionStates only appends to this list and never clears it.
        /// </summary>
        List<string> _labviewVers = new List<string>();

        public List<string> LabviewVers
        {
            get { return this._labviewVers; }
            set
            {
                if (value != this._labviewVers)
                {
                    this._labviewVers = value;
                }
            }
        }
        /// <summary>
        /// Registry subkey names probed under the LabVIEW key, as "major.minor". The part before
        /// the dot is turned into a year by prefixing "20".
        /// </summary>
        public readonly string[] supportedLVversions = new string[] {
           "21.0","22.0","23.0","24.0" };
        public readonly string[] bitness = new string[] {
            "32bit", "64bit" };
        /// <summary>
        /// Filled by GetAvailableLabViewVersions in probe order, with the version as the outer loop
        /// and bitness as the inner one, for example 21.0/32bit, 21.0/64bit, 22.0/32bit.
        /// </summary>
        public List<LVversions> LabviewVersions = new List<LVversions>();

        private string _versionDescription;
        private bool _isLabviewAvailable;

        public string VersionDescription
        {
            get { return this._versionDescription; }
            set
            {
                if (value != this._versionDescription)
                {
                    this._versionDescription = value;
                }
            }
        }
        public bool IsLabviewAvailable
        {
            get { return this._isLabviewAvailable; }
            set
            {
                if (value != this._isLabviewAvailable)
                {
                    this._isLabviewAvailable = value;
                }
            }
        }
        public LabviewVersionManager()
        {
            this.GetAvailableLabViewVersions();
            this.InitializeVersionStates();
        }
        /// <summary>
        /// A non-empty bitness such as "64bit" limits probing to that registry view. The
        /// parameterless constructor passes nothing, so both views are checked.
        /// </summary>
        public LabviewVersionManager(string bitness)
        {
            this.GetAvailableLabViewVersions(bitness);
            this.InitializeVersionStates();
        }
        /// <summary>
        /// Derives availability and display text from LabviewVersions. When nothing was found, the
        /// list gets a single placeholder message and IsLabviewAvailable is false. Otherwise the
        /// list holds one entry per detected installation.
        /// </summary>
        public void InitializeVersionStates()
        {
            IsLabviewAvailable = true;
            if (this.LabviewVersions.Count == 0)
            {
                this.LabviewVers.Add("No supported LabVIEW version found.");
                IsLabviewAvailable = false;
            }
            foreach (LVversions entry in this.LabviewVersions)
            {
                // For "23.0" with bitness "64bit", info[0] is "23", so the added entry is "LabVIEW
                // 2023 (64bit)".
                String[] info = entry.version.Split('.');
                this.LabviewVers.Add("LabVIEW 20" + info[0] + " (" + entry.versionbitness + ")");
            }
            // Builds a comma-separated year list from supportedLVversions. With the current array
            // the description ends in "2021, 2022, 2023, 2024".
            string SupportedRFICLVversions = "";
            foreach (String ver in this.supportedLVversions)
            {
                if (SupportedRFICLVversions != "")
                {
                    SupportedRFICLVversions += ", ";
                }
                String[] info = ver.Split('.');
                SupportedRFICLVversions += "20" + info[0];
            }
            this.VersionDescription = "Supported 64bit LabVIEW versions are: " + SupportedRFICLVversions;
        }
        /// <summary>
        /// Reads the Path value of the version's subkey from the 32-bit or 64-bit registry view. It
        /// returns a struct whose version and versionbitness are set only when a real path was
        /// found. exePath may still hold the "NONE" default or be null.
        /// </summary>
        public LVversions GetCompilerPath(string labviewVersion, string selectedbitness)
        {
            const string pathString = "Path";
            const string noVersion = "NONE";
            string subkey = @"SOFTWARE\National Instruments\LabVIEW\" + labviewVersion;
            LVversions returnVal = new LVversions();

            // The 32-bit view is opened first so that a bitness other than "32bit" or "64bit"
            // still has a key to search. Both named cases dispose it and reopen the requested
            // view.
            RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            switch (selectedbitness)
            {
                case "32bit":
                    baseKey.Dispose();
                    baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                    break;
                case "64bit":
                    baseKey.Dispose();
                    baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                    break;
            }
            // OpenSubKey returns null when the version is not installed. GetValue on null then
            // throws inside the try, the empty catch swallows it, and the caller gets a struct
            // with a null version.
            RegistryKey regkey = baseKey.OpenSubKey(subkey, false);
            try
            {
                // The "NONE" default is returned when the key exists but has no Path value. The
                // Contains check below then leaves version null, so the entry is skipped.
                returnVal.exePath = (string)regkey.GetValue(pathString, noVersion);
                if (!returnVal.exePath.Contains(noVersion))
                {
                    returnVal.version = labviewVersion;
                    returnVal.versionbitness = selectedbitness;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                regkey?.Dispose();
                baseKey.Dispose();
            }
            return returnVal;
        }
        /// <summary>
        /// Adds entries to LabviewVersions without clearing it first, so calling this twice
        /// duplicates detected installations.
        /// </summary>
        public void GetAvailableLabViewVersions(string CompilerBitness = "")
        {
            foreach (String version in this.supportedLVversions)
            {
                LVversions VersionEntry = new LVversions();

                string[] bitSelection;
                if (string.IsNullOrEmpty(CompilerBitness))
                {
                    bitSelection = this.bitness;
                }
                else
                {
                    bitSelection = new string[] { CompilerBitness };
                }
                foreach (String bit in bitSelection)
                {
                    VersionEntry = GetCompilerPath(version, bit);
                    // A null version means GetCompilerPath found no path for this version/bitness
                    // pair. Only found pairs are kept.
                    if (VersionEntry.version != null)
                    {
                        this.LabviewVersions.Add(VersionEntry);
                    }
                }
            }
        }
    }

    /// <summary>
    /// LabviewExePath must be set to the LabVIEW executable's full path before
    /// StartProjectCreationWizard is called, because the install directory is derived from it.
    /// </summary>
    public class ProjectCreationWizardIF
    {
        public string LabviewExePath = "";

        public ProjectCreationWizardIF()
        {
        }
        /// <summary>
        /// Starts LabVIEW with an alternate preferences file and a wizard VI, both located relative
        /// to the executable's directory. It throws ArgumentException when the VI is absent and
        /// does not wait for LabVIEW to exit.
        /// </summary>
        public void StartProjectCreationWizard()
        {
            string InstallDir = Path.GetDirectoryName(LabviewExePath);
            String InvokeVI = @"ProjectTemplates\Source\RFIC\Test Automation\scripting\AutorunRficProjDialog.vi";
            String LvIniFile = @"ProjectTemplates\Source\RFIC\Test Automation\scripting\LabVIEW.ini";
            // For an executable in "D:\LV\", this becomes
            // "D:\LV\ProjectTemplates\...\AutorunRficProjDialog.vi", and the ini file path is
            // built the same way.
            string projWizardPath = InstallDir + "\\" + InvokeVI;
            string projWizardIniFile = InstallDir + "\\" + LvIniFile;
            if (!File.Exists(projWizardPath))
            {
                throw new ArgumentException("No RFIC support for selected LabVIEW version installed.");

            }
            Process proc = new Process();
            proc.StartInfo.CreateNoWindow = false;
            proc.StartInfo.FileName = LabviewExePath;
            proc.StartInfo.RedirectStandardOutput = false;
            proc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.WorkingDirectory = InstallDir;
            // Both paths are wrapped in quotes because they contain spaces, so they are not split
            // into several arguments.
            proc.StartInfo.Arguments = string.Format(@"-pref ""{0}"" ""{1}""", projWizardIniFile, projWizardPath);
            proc.Start();
            // Dispose only releases this process handle. The started LabVIEW instance keeps
            // running.
            proc.Dispose();
        }

    }

    /// <summary>
    /// Bindable row for one TestStand version. Both setters raise PropertyChanged only when the
    /// value actually changes.
    /// </summary>
    public class TestStandVersionItem
    {
        private string _tsVersion = "";
        private bool _isActive = false;

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public string TsVersion
        {
            get { return this._tsVersion; }
            set
            {
                if (value != this._tsVersion)
                {
                    this._tsVersion = value;
                    OnPropertyChanged("TsVersion");
                }
            }
        }
        public bool IsActive
        {
            get { return this._isActive; }
            set
            {
                if (value != this._isActive)
                {
                    this._isActive = value;
                    OnPropertyChanged("IsActive");
                }
            }
        }
    }
    /// <summary>
    /// Every public operation hands a static callback to LaunchProtected. The callbacks get only a
    /// string array, so any result has to come back through an ini file whose path is placed in
    /// that array.
    /// </summary>
    public class TestStandVersionManager
    {
        public static string[] SupportedTestStandVersions = new string[] { "2021" };
        public static bool ActiveVersionSupported = false;
        private string _versionDescription;

        public string VersionDescription
        {
            get { return this._versionDescription; }
            set
            {
                if (value != this._versionDescription)
                {
                    this._versionDescription = value;
                }
            }
        }

        private string iniFilePath = "";
        private string iniFileSearchDirs = "";

        /// <summary>
        /// The argument is used both as a directory and as a file-name prefix, so it must end with
        /// a separator. "C:\Data\" yields the directory "C:\Data" and the file
        /// "C:\Data\TestStandSettings.ini". Without the trailing separator, the file name is joined
        /// onto the last folder name instead.
        /// </summary>
        public TestStandVersionManager(string _iniFilePath)
        {
            DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(_iniFilePath));
            if (!di.Exists)
            {
                di.Create();               
            }
            this.iniFilePath = _iniFilePath + "TestStandSettings.ini";
            this.iniFileSearchDirs = _iniFilePath + "TestStandSearchDirs.ini";
            // Removes any settings file left from earlier, so the File.Exists check in
            // GetTestStandVersions reflects only the next query.
            if (File.Exists(iniFilePath))
            {
                File.Delete(iniFilePath);
            }
            this.VersionDescription = "Supported 64bit TestStand versions are: " + String.Join(", ", SupportedTestStandVersions);
        }
        /// <summary>
        /// Has IdentifyActiveTestStandVersion write the supported and active lists to iniFilePath,
        /// then turns the two parallel comma lists into items. If the callback produced no file, a
        /// one-element array holding null is returned.
        /// </summary>
        public TestStandVersionItem[] GetTestStandVersions()
        {
            string[] args = { iniFilePath };            
            LaunchTestStandApplicationInNewDomain.LaunchProtected(new LaunchTestStandApplicationInNewDomain.MainEntryPointDelegateWithArgs(PlatformHandlers.TestStandVersionManager.IdentifyActiveTestStandVersion),  args,  "TestStand App", new LaunchTestStandApplicationInNewDomain.DisplayErrorMessageDelegate(this.DisplayErrorMessage), false);
            TestStandVersionItem[] itemList;
            if (File.Exists(iniFilePath))
            {
                IniFile iniFile = new IniFile(iniFilePath);
                string[] versionlist = iniFile.IniReadValue("TestStand", "VersionSupport").Split(',');
                string[] activelist = iniFile.IniReadValue("TestStand", "ActiveVersionStates").Split(',');
                // The array is sized from the split result, and an empty token leaves its slot
                // null while index still advances. This keeps activelist[index] aligned with
                // versionlist.
                itemList = new TestStandVersionItem[versionlist.Length];
                int index = 0;
                foreach (String ver in versionlist)
                {
                    if (!string.IsNullOrEmpty(ver))
                    {
                        itemList[index] = new TestStandVersionItem();
                        itemList[index].TsVersion = ver;
                        itemList[index].IsActive = Convert.ToBoolean(activelist[index]);
                    }
                    index++;
                }
                // The file is deleted after reading so a later call cannot pick up these results
                // if its own callback fails to write.
                File.Delete(iniFilePath);
            }
            else
            {
                itemList = new TestStandVersionItem[1]; //prevent dereferencing warning
            }
            return itemList;
        }
        /// <summary>
        /// Runs through LaunchProtected with args[0] as the ini path. It writes two lists of equal
        /// length, one supported version per position, with "true" where that version matches the
        /// running engine's major version.
        /// </summary>
        private static void IdentifyActiveTestStandVersion(string[] args)
        {
            Engine TsEngine = (Engine)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("B2794EF6-C0B6-11D0-939C-0020AF68E893")));
            // MajorVersion 21 becomes "2021", which then matches the "2021" entry through
            // Contains.
            string activeVersion = "20" + TsEngine.MajorVersion.ToString();
            string[] versionSupport = new string[SupportedTestStandVersions.Length];
            string[] activeStates = new string[SupportedTestStandVersions.Length];
            bool is64bit = TsEngine.Is64Bit;
            LicenseTypes lic = TsEngine.LicenseType;
            IniFile iniFile = new IniFile(args[0]);
            int index = 0;
            foreach (string supportedVersion in SupportedTestStandVersions)
            {
                versionSupport[index] = supportedVersion;
                if (supportedVersion.Contains(activeVersion))
                {
                    
                    activeStates[index] = "true";
                }
                else
                {
                    activeStates[index] = "false";
                }
                index++;
            }
            // GetTestStandVersions splits both values on commas and pairs them by position, so the
            // two lists must stay the same length and order.
            iniFile.IniWriteValue("TestStand", "VersionSupport", String.Join(",", versionSupport));
            iniFile.IniWriteValue("TestStand", "ActiveVersionStates", String.Join(",", activeStates));
        }
        public void AddSearchDirectories(List<string> searchDirs)
        {            
            LaunchTestStandApplicationInNewDomain.LaunchProtected(new LaunchTestStandApplicationInNewDomain.MainEntryPointDelegateWithArgs(PlatformHandlers.TestStandVersionManager.addSearchDirs),
           searchDirs.ToArray(), "TestStand App", new LaunchTestStandApplicationInNewDomain.DisplayErrorMessageDelegate(this.DisplayErrorMessage), false);
        }
        /// <summary>
        /// Each argument is a directory path. Non-existent paths are skipped silently.
        /// </summary>
        private static void addSearchDirs(string[] args)
        {
            Engine TsEngine = (Engine)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("B2794EF6-C0B6-11D0-939C-0020AF68E893")));
            for (int i = 0; i < args.Length; i++)
            {
                if (Directory.Exists(args[i]))
                {
                    // Inserting at position 0 each time places later arguments ahead of earlier
                    // ones. For [A, B], B ends up first and A second, both ahead of the existing
                    // entries.
                    TsEngine.SearchDirectories.Insert(args[i], 0, false, "", false, false);
                }
            }
        }
        /// <summary>
        /// A list holding exactly one empty string is treated as "nothing to remove", and TestStand
        /// is not launched.
        /// </summary>
        public void RemoveSearchDirectories(List<string> searchDirs)
        {
            string[] searchDirList = searchDirs.ToArray();
            if (searchDirList.Length != 1 || searchDirList[0] != "")
            {
                LaunchTestStandApplicationInNewDomain.LaunchProtected(new LaunchTestStandApplicationInNewDomain.MainEntryPointDelegateWithArgs(PlatformHandlers.TestStandVersionManager.removeSearchDirs),
               searchDirList, "TestStand App", new LaunchTestStandApplicationInNewDomain.DisplayErrorMessageDelegate(this.DisplayErrorMessage), false);
            }
        }
        /// <summary>
        /// For each non-empty argument, only the first search directory whose Path matches exactly
        /// (case-sensitive) is removed.
        /// </summary>
        private static void removeSearchDirs(string[] args)
        {
            Engine TsEngine = (Engine)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("B2794EF6-C0B6-11D0-939C-0020AF68E893")));
            foreach (String Dir in args)
            {
                if (!string.IsNullOrEmpty(Dir))
                {
                    NationalInstruments.TestStand.Interop.API.SearchDirectories searchDirs = TsEngine.SearchDirectories;
                    int index = 0;
                    foreach (NationalInstruments.TestStand.Interop.API.SearchDirectory dir in searchDirs)
                    {

                        if (dir.Path.Equals(Dir))
                        {
                            // The loop breaks immediately after Remove, so the collection is not
                            // enumerated further after it has changed and index stays valid.
                            TsEngine.SearchDirectories.Remove(index);
                            break;
                        }
                        index++;
                    }
                }
            }
        }

        public void CheckSearchDirectories(List<string> searchDirs)
        {
            // Appends the result ini path as the last argument. checkSearchDirs also reads the
            // second-to-last argument as the base directory, so the caller's list must end with
            // that base directory.
            searchDirs = new List<string>(searchDirs) { this.iniFileSearchDirs };
            LaunchTestStandApplicationInNewDomain.LaunchProtected(new LaunchTestStandApplicationInNewDomain.MainEntryPointDelegateWithArgs(PlatformHandlers.TestStandVersionManager.checkSearchDirs),
           searchDirs.ToArray(), "TestStand App", new LaunchTestStandApplicationInNewDomain.DisplayErrorMessageDelegate(this.DisplayErrorMessage), false);
        }

        private static void checkSearchDirs(string[] args)
        {
            //Find colliding Search Directories
            Engine TsEngine = (Engine)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("B2794EF6-C0B6-11D0-939C-0020AF68E893")));
            // The argument layout is [relative folders..., base directory, ini path], which is why
            // the loop below stops at Length - 2.
            string iniFileName = args[args.Length - 1];
            // The old result file is deleted so the three sections written at the end hold only
            // this run's findings.
            if (File.Exists(iniFileName))
            {
                File.Delete(iniFileName);
            }
            IniFile tSearchDirs = new IniFile(iniFileName);
            List<string> currCollidingSearchDirs = new List<string>();
            List<string> currExistingSearchDirs = new List<string>();
            List<string> currNewSearchDirs = new List<string>();
            NationalInstruments.TestStand.Interop.API.SearchDirectories searchDirs = TsEngine.SearchDirectories;
            for (int i = 0; i < args.Length - 2; i++)
            {
                // For ["instr.lib\niRFSG", "C:\Base", ini], this checks "C:\Base\instr.lib\niRFSG"
                // first.
                string path = Path.Combine(args[args.Length - 2], (args[i]));
                string[] searchpaths = new string[] { path };
                if (Directory.Exists(path))
                {
                    CategorizePath(path, currCollidingSearchDirs, currExistingSearchDirs, currNewSearchDirs, searchDirs, args[i]);
                }
                else
                {
                    // When the combined path is missing, the last segment of the relative folder,
                    // lower-cased, picks a list of fixed install locations. For
                    // "instr.lib\niRFSG", that segment is "nirfsg". Any other name keeps
                    // searchpaths as the missing combined path, so the Directory.Exists check
                    // below skips it.
                    string folderName = args[i].Split('\\').Last().ToLower();
                    switch (folderName)
                    {
                        case "nirfsg":
                            {
                                searchpaths = new string[] { @"C:\Program Files\NI\LVAddons\rfsg\1\instr.lib\niRFSG" };
                                break;
                            }
                        case "nidcpower":
                            {
                                searchpaths = new string[] { @"C:\Program Files\NI\LVAddons\nidcpower\1\instr.lib\niDCPower" };
                                break;
                            }
                        case "rfmx":
                            {
                                searchpaths = new string[]
                                { @"C:\Program Files\NI\LVAddons\nirfsgplayback\1\instr.lib\niRFSGPlayback",
                        @"C:\Program Files\NI\LVAddons\rfmxinstr\1\vi.lib\RFmx",
                        @"C:\Program Files\NI\LVAddons\rfmxspecan\1\vi.lib\RFmx",
                        @"C:\Program Files\NI\LVAddons\rfmxdemod\1\vi.lib\RFmx",
                        @"C:\Program Files\NI\LVAddons\rfmxlte\1\vi.lib\RFmx",
                        @"C:\Program Files\NI\LVAddons\rfmxnr\1\vi.lib\RFmx",
                          @"C:\Program Files\NI\LVAddons\rfmxwlan\1\vi.lib\RFmx"
                                };
                                break;
                            }


                    }
                    foreach (string searchpath in searchpaths)
                    {
                        if (Directory.Exists(searchpath))
                        {                            
                            CategorizePath(searchpath, currCollidingSearchDirs, currExistingSearchDirs, currNewSearchDirs, searchDirs, args[i]);
                        }
                    }
                }
            }
            // Each category is written as a separate indexed list under the Paths section, for the
            // caller to read from iniFileSearchDirs.
            tSearchDirs.IniWriteIndexedValues("Paths", "Conflicts", currCollidingSearchDirs.ToArray());
            tSearchDirs.IniWriteIndexedValues("Paths", "New", currNewSearchDirs.ToArray());
            tSearchDirs.IniWriteIndexedValues("Paths", "Existing", currExistingSearchDirs.ToArray());
        }
        /// <summary>
        /// Compares one candidate path against every TestStand search directory. An exact match
        /// puts it in existingPaths. A search directory that contains subFolder and has the same
        /// final folder name, but a different full path, goes into conflictPaths. A candidate with
        /// no exact match goes into newPaths.
        /// </summary>
        private static void CategorizePath(string path, List<string> conflictPaths, List<string> existingPaths, List<string> newPaths, NationalInstruments.TestStand.Interop.API.SearchDirectories allSearchDirs, string subFolder)
        {
            bool foundSearchDir = false;            
            foreach (NationalInstruments.TestStand.Interop.API.SearchDirectory dir in allSearchDirs)
            {
                string searchDirPath = dir.Path;                
                bool isCoincident = searchDirPath.Equals(path);
                // Both checks are case-sensitive string comparisons. A search directory matching
                // "...\niRFSG" with different letter case counts neither as existing nor as a
                // collision.
                bool hasCollision = searchDirPath.Contains(subFolder);
                if (isCoincident)
                {
                    existingPaths.Add(path);
                    foundSearchDir = true;
                }
                else if (hasCollision)
                {                   
                    DirectoryInfo dirInfoTs = new DirectoryInfo(searchDirPath);
                    string searchDirName = dirInfoTs.Name;
                    DirectoryInfo dirInfoSub = new DirectoryInfo(subFolder);
                    string subFolderName = dirInfoSub.Name;
                    // Only the last folder names are compared. A search directory
                    // "X:\libs\instr.lib\niRFSG" collides with the subfolder "instr.lib\niRFSG"
                    // because both names are "niRFSG".
                    if (searchDirName.Equals(subFolderName))
                    {
                        conflictPaths.Add(searchDirPath);
                    }
                }
            }
            // A candidate with no exact match is reported as new even if it produced conflicts.
            // The caller can therefore see both for the same folder.
            if (!foundSearchDir)
            {
                newPaths.Add(path);
            }

        }
        /// <summary>
        /// Error callback passed to LaunchProtected. It writes the current timestamp, then the
        /// caption and message, to a fixed log file.
        /// </summary>
        private void DisplayErrorMessage(string caption, string message)
        {
            // StreamWriter opened with only a path overwrites the file, so the log holds just the
            // latest error.
            using (StreamWriter sh = new StreamWriter(@"C:\ProgramData\National Instruments\RFIC Test Software\TsErrors.log"))
            {
                sh.WriteLine(DateTime.Now.ToString());
                sh.WriteLine(caption + "\n" + message);
            }
        }

    }


}
