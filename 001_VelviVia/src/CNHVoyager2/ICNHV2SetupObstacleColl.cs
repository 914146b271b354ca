/*
 * Obstacle collection that creates a new setup obstacle of a given polygon type and returns it
 * directly.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("43661AAB-D1F4-4AF2-8517-9AA8D7F716B5")]
[DefaultMember("Item")]
public interface ICNHV2SetupObstacleColl : IEnumerable
{
    [DispId(5)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CNHV2SetupObstacle NewSetupObstacle([In] CNHV2PolygonType Type);
}
