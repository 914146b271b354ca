/*
 * Enumerable polygon collection; foreach over it goes through the COM enumerator declared below.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("5B96BF0B-EF7B-4BB8-9386-282667B686E8")]
[DefaultMember("Item")]
public interface ICNHV2SpatialPolygonColl : IEnumerable
{
    /// <summary>
    /// The marshaler turns the COM IEnumVARIANT into an IEnumerator, whose items arrive as objects
    /// that must be cast.
    /// </summary>
    [DispId(-4)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler,
        MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    new IEnumerator GetEnumerator();
}
