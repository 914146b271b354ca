/*
 * Single geographic point whose latitude and longitude are both readable and writable doubles, so
 * an existing point can be moved in place.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("9DCD7080-9CEF-42BC-8141-4664FD14CE4B")]
public interface ICNHV2SpatialPoint
{
    double Latitude
    {
        [DispId(1)]
        get;
        [DispId(1)]
        [param: In]
        set;
    }

    double Longitude
    {
        [DispId(2)]
        get;
        [DispId(2)]
        [param: In]
        set;
    }
}
