/*
 * Setup grower collection that creates a blank setup grower or builds one from an existing grower.
 * Here New is DispId 4 and Add is DispId 5, the reverse of the farm and field collections.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("479C7CB8-9B11-4B41-BF05-A14F2198991F")]
[DefaultMember("Item")]
public interface ICNHV2SetupGrowerColl : IEnumerable
{
    [DispId(4)]
    void NewSetupGrower([MarshalAs(UnmanagedType.Interface)] out CNHV2SetupGrower grower);

    [DispId(5)]
    void AddGrower([In] [MarshalAs(UnmanagedType.Interface)] CNHV2Grower grower,
        [MarshalAs(UnmanagedType.Interface)] out CNHV2SetupGrower result);
}
