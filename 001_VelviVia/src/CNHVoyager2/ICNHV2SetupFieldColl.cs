/*
 * Setup field collection that either creates a blank setup field or builds one from an existing
 * field, and returns it through an out parameter.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("BE0FDDE2-6B40-4A2D-805E-071F8C61BCA1")]
[DefaultMember("Item")]
public interface ICNHV2SetupFieldColl : IEnumerable
{
    [DispId(4)]
    void AddField([In] [MarshalAs(UnmanagedType.Interface)] CNHV2Field field,
        [MarshalAs(UnmanagedType.Interface)] out CNHV2SetupField result);

    [DispId(5)]
    void NewSetupField([MarshalAs(UnmanagedType.Interface)] out CNHV2SetupField field);
}
