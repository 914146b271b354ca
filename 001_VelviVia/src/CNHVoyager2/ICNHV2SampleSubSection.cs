/*
 * Lowest level of a sample section: one attribute collection and one property collection, both
 * getter-only COM interface wrappers.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("45A60D5D-8D51-46F9-849E-E8E4B1A04266")]
public interface ICNHV2SampleSubSection
{
    CNHV2AttributeColl AttributeCollection
    {
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }

    CNHV2PropertyColl PropertyCollection
    {
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }
}
