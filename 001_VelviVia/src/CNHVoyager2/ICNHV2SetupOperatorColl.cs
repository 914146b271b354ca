/*
 * Setup operator collection that creates a blank setup operator or builds one from an existing
 * operator; both methods hand the result back through an out parameter.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("67C08D7D-0538-4CEC-A79C-466CB7DED41A")]
[DefaultMember("Item")]
public interface ICNHV2SetupOperatorColl : IEnumerable
{
    [DispId(4)]
    void NewSetupOperator([MarshalAs(UnmanagedType.Interface)] out CNHV2SetupOperator oper);

    [DispId(5)]
    void AddOperator([In] [MarshalAs(UnmanagedType.Interface)] CNHV2Operator oper,
        [MarshalAs(UnmanagedType.Interface)] out CNHV2SetupOperator result);
}
