/*
 * Indexed, countable collection of points that can also be enumerated and can create new points
 * from a latitude and longitude.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("E70F507F-3418-4256-9313-FEB660C949DC")]
public interface ICNHV2SpatialPointColl : IEnumerable
{
    [DispId(-4)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler,
        MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    new IEnumerator GetEnumerator();

    /// <summary>
    /// DispId 0 is the COM default member, so the indexer maps onto Item.
    /// </summary>
    CNHV2SpatialPoint this[[In] int Index]
    {
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }

    int Count
    {
        [DispId(1)]
        get;
    }

    /// <summary>
    /// Creates the point from both coordinates in one call and returns it, so callers do not have
    /// to set Latitude and Longitude afterwards.
    /// </summary>
    [DispId(3)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CNHV2SpatialPoint NewPoint([In] double Latitude, [In] double Longitude);
}
