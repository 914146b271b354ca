/*
 * Editable guidance line definition. Name, swath type, width, headland count, swath grouping and
 * both dates can be read and written, while SUID and the point collection are getters only.
 * Geometry is changed by editing the returned point collection, not by replacing it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("5CA585AE-4B20-4FBD-83A6-00D7444C9036")]
public interface ICNHV2SetupGuidance
{
    string Name
    {
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
        // The getter and setter share DispId 1; COM tells them apart as property-get and
        // property-put, not by id.
        [DispId(1)]
        [param: In]
        [param: MarshalAs(UnmanagedType.BStr)]
        set;
    }

    string SUID
    {
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    CNHV2SwathType SwathType
    {
        [DispId(4)]
        get;
        [DispId(4)]
        [param: In]
        set;
    }

    DateTime DateCreated
    {
        [DispId(6)]
        get;
        [DispId(6)]
        [param: In]
        set;
    }

    /// <summary>
    /// There is no setter, so points are added through this collection's NewPoint.
    /// </summary>
    CNHV2SpatialPointColl SpatialPointCollection
    {
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }

    DateTime DateModified
    {
        [DispId(8)]
        get;
        [DispId(8)]
        [param: In]
        set;
    }

    double SwathWidth
    {
        [DispId(11)]
        get;
        [DispId(11)]
        [param: In]
        set;
    }

    int NumberOfHeadlands
    {
        [DispId(12)]
        get;
        [DispId(12)]
        [param: In]
        set;
    }

    /// <summary>
    /// The group name and the swath number together place this line within a set of swaths.
    /// </summary>
    string SwathGroup
    {
        [DispId(13)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
        [DispId(13)]
        [param: In]
        [param: MarshalAs(UnmanagedType.BStr)]
        set;
    }

    int SwathNumber
    {
        [DispId(14)]
        get;
        [DispId(14)]
        [param: In]
        set;
    }
}
