/*
 * Sub-section collection that declares only a count; its items are reached through the inherited
 * IEnumerable enumeration.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("95E70FBD-E419-4DDA-86AC-D9650FF1E0DD")]
[DefaultMember("Item")]
public interface ICNHV2SampleSubSectionColl : IEnumerable
{
    int Count
    {
        [DispId(1)]
        get;
    }
}
