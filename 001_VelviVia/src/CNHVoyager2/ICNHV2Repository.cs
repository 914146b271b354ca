/*
 * Repository handle that opens a store by path and synchronizes data from either a card or a setup
 * card.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("98879257-3519-47CB-A435-262A7DF95F82")]
public interface ICNHV2Repository
{
    [DispId(1)]
    void OpenRepository([In] [MarshalAs(UnmanagedType.BStr)] string repository_path);

    [DispId(2)]
    void Synchronize([In] [MarshalAs(UnmanagedType.Interface)] CNHV2Card card);

    [DispId(3)]
    void SynchronizeSetup([In] [MarshalAs(UnmanagedType.Interface)] CNHV2SetupCard setup_card);
}
