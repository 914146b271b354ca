/*
 * Guidance collection that creates new setup guidance entries and returns each one directly, not
 * through an out parameter as the other setup collections do.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("98D05650-3A6C-4CC2-856C-AE0575A70BD6")]
[DefaultMember("Item")]
public interface ICNHV2SetupGuidanceColl : IEnumerable
{
    [DispId(5)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CNHV2SetupGuidance NewSetupGuidance();
}
