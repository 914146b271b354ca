/*
 * Polygon with a type and a point collection; both are getters, so the outline is edited through
 * the points it returns.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("A6EA1D72-A4BE-4420-AFF1-6DD9C4D410A5")]
public interface ICNHV2SpatialPolygon
{
    CNHV2PolygonType Type
    {
        [DispId(1)]
        get;
    }

    CNHV2SpatialPointColl SpatialPointCollection
    {
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }
}
