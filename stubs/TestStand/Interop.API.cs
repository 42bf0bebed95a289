// Stand-in for TestStand's COM interop assembly (NationalInstruments.TestStand.Interop.API):
// only the interfaces and members that PlatformHandlers calls. No class implements them; the real
// engine is a COM object that only a TestStand install registers.

#region Using Directives

using System.Collections;

#endregion Using Directives

namespace NationalInstruments.TestStand.Interop.API
{
    public enum LicenseTypes
    {
    }

    public interface Engine
    {
        int MajorVersion { get; }
        bool Is64Bit { get; }
        LicenseTypes LicenseType { get; }
        SearchDirectories SearchDirectories { get; }
    }

    public interface SearchDirectories : IEnumerable
    {
        void Insert(string path, int index, bool searchSubdirectories, string fileExtensions, bool excludeFileExtensions, bool disabled);
        void Remove(int index);
    }

    public interface SearchDirectory
    {
        string Path { get; }
    }
}
