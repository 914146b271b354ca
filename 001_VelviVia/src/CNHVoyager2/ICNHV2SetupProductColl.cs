/*
 * Setup product collection that creates a blank setup product or builds one from an existing
 * product; both methods hand the result back through an out parameter.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("94D87CA4-A57C-41E8-9644-324ABF96ED18")]
[DefaultMember("Item")]
public interface ICNHV2SetupProductColl : IEnumerable
{
    [DispId(4)]
    void NewSetupProduct([MarshalAs(UnmanagedType.Interface)] out CNHV2SetupProduct product);

    [DispId(5)]
    void AddProduct([In] [MarshalAs(UnmanagedType.Interface)] CNHV2Product product,
        [MarshalAs(UnmanagedType.Interface)] out CNHV2SetupProduct result);
}
