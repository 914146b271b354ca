/*
 * Read-only view of a prescription held by a COM object: identifiers, product details, creation
 * date, and its spatial shape as polygons or a grid. Every member is a getter bound by DispId, so
 * callers can inspect a prescription through this interface but cannot change it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

/// <summary>
/// The Guid must match the interface id the COM server registers; casting a COM object to this
/// interface fails if the two differ.
/// </summary>
[ComImport]
[Guid("CC7E582C-92E5-4955-803A-1C3EDE746BF3")]
public interface ICNHV2Prescription
{
    CNHV2SpatialPolygonColl SpatialPolygonCollection
    {
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }

    CNHV2AttributeColl AttributeCollection
    {
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }

    string SUID
    {
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    string Name
    {
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    CNHV2ProductForm ProductForm
    {
        [DispId(5)]
        get;
    }

    double DefaultApplicationRate
    {
        [DispId(6)]
        get;
    }

    DateTime DateCreated
    {
        [DispId(7)]
        get;
    }

    string ProductSUID
    {
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    CNHV2PrescriptionType PrescriptionType
    {
        [DispId(10)]
        get;
    }

    /// <summary>
    /// Grid form of the prescription, filled when PrescriptionType is Raster; a Polygon
    /// prescription fills the polygon collection instead.
    /// </summary>
    CNHV2SpatialGrid SpatialGrid
    {
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }
}
