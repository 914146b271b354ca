/*
 * Enumerable COM collection of prescriptions whose only declared member sends foreach to the COM
 * enumerator.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("981A766A-1724-4514-9632-FC50B4D2433B")]
[DefaultMember("Item")]
public interface ICNHV2PrescriptionColl : IEnumerable
{
    /// <summary>
    /// DispId -4 asks the COM object for its enumerator, and the custom marshaler wraps the
    /// IEnumVARIANT it returns as an IEnumerator.
    /// </summary>
    [DispId(-4)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler,
        MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    new IEnumerator GetEnumerator();
}
