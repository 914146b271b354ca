/*
 * Setup farm collection that either creates a blank setup farm or builds one from an existing
 * farm, and returns it through an out parameter.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("00DBDAC9-0CFB-4043-959F-74DB71E69441")]
[DefaultMember("Item")]
public interface ICNHV2SetupFarmColl : IEnumerable
{
    [DispId(4)]
    void AddFarm([In] [MarshalAs(UnmanagedType.Interface)] CNHV2Farm farm,
        [MarshalAs(UnmanagedType.Interface)] out CNHV2SetupFarm result);

    [DispId(5)]
    void NewSetupFarm([MarshalAs(UnmanagedType.Interface)] out CNHV2SetupFarm farm);
}
