/*
 * Sample section with attributes, properties and nested sub-sections; a sub-section offers the
 * same attribute and property collections but has no further nesting.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("C9F31CEE-0E0A-400A-8954-A7D253752FDE")]
public interface ICNHV2SampleSection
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

    /// <summary>
    /// Holds this section's sub-sections; enumerate it to visit each one.
    /// </summary>
    CNHV2SampleSubSectionColl SampleSubSectionCollection
    {
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }
}
