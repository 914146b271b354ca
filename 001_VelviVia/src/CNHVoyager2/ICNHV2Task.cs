/*
 * Read-only record of one task. It holds when the task started, the operation, and the vehicle,
 * operator and implement involved. It keeps sample and time counters split into in-work and
 * out-of-work, an area summary, and links to datasets and extra properties. GetAdditionalInterface
 * gives access to further interfaces selected by an enum value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

[ComImport]
[Guid("7F68BE1B-4E94-480F-8DA9-88913F45C0CC")]
public interface ICNHV2Task
{
    /// <summary>
    /// The time is marshaled from an OLE Automation date, so its precision is limited to what that
    /// format holds.
    /// </summary>
    DateTime TaskStartTime
    {
        [DispId(1)]
        get;
    }

    CNHV2OperationType OperationType
    {
        [DispId(2)]
        get;
    }

    int OperationInstance
    {
        [DispId(4)]
        get;
    }

    int CropID
    {
        [DispId(5)]
        get;
    }

    string VehicleSUID
    {
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    string VehicleName
    {
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    string OperatorSUID
    {
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    string OperatorName
    {
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    string ImplementSUID
    {
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    string ImplementName
    {
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    string TagName
    {
        [DispId(13)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    int InWorkSampleCount
    {
        [DispId(14)]
        get;
    }

    int OutOfWorkSampleCount
    {
        [DispId(15)]
        get;
    }

    /// <summary>
    /// In seconds.
    /// </summary>
    int InWorkTime
    {
        [DispId(16)]
        get;
    }

    int OutOfWorkTime
    {
        [DispId(17)]
        get;
    }

    double AreaSummary
    {
        [DispId(22)]
        get;
    }

    /// <summary>
    /// These are the task's own name and SUID, separate from the vehicle, operator and implement
    /// names and SUIDs above.
    /// </summary>
    string Name
    {
        [DispId(23)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    string SUID
    {
        [DispId(24)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    CNHV2DatasetColl DatasetCollection
    {
        [DispId(25)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }

    CNHV2PropertyColl AdditionalProperties
    {
        [DispId(26)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }

    bool HasSpatialData
    {
        [DispId(27)]
        get;
    }

    /// <summary>
    /// Returns a bare IUnknown as object, which the caller must cast to the expected interface; a
    /// cast the COM object does not support throws InvalidCastException.
    /// </summary>
    [DispId(29)]
    [return: MarshalAs(UnmanagedType.IUnknown)]
    object GetAdditionalInterface([In] CNHV2DAdditionalInterface interface_type);
}
