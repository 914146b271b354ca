using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

/// <summary>
/// Card records that the card objects return: growers, operators, tags, products, boundaries and
/// dataset properties, with the members the plug-in reads.
/// </summary>
[ComImport] [Guid("9835348C-5E2E-43B2-8E0F-06163D123957")]
public interface ICNHV2Grower
{
    string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    string SUID { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
}

[ComImport] [Guid("D7046960-E854-4245-9988-00D3A222B2EE")]
public interface ICNHV2Operator
{
    string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    string SUID { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
}

[ComImport] [Guid("E2FB298F-7182-4017-BF8C-BBC9CB3778DF")]
public interface ICNHV2Tag
{
    string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    string SUID { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
}

/// <summary>
/// A product. Rates are in the card's unit for the product form.
/// </summary>
[ComImport] [Guid("ED65215D-B6D8-41CF-B1BA-EE8563EB10E1")]
public interface ICNHV2Product
{
    string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    string SUID { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    CNHV2ProductForm Form { [DispId(3)] get; }
    CNHV2ProductUsage Usage { [DispId(4)] get; }
    int CropID { [DispId(5)] get; }
    bool IsMix { [DispId(6)] get; }
    double MixTotalAmount { [DispId(7)] get; }
    bool IsRestricted { [DispId(8)] get; }
    string EPANumber { [DispId(9)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    string Manufacturer { [DispId(10)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    double DefaultApplicationRate { [DispId(11)] get; }
    double MinimumApplicationRate { [DispId(12)] get; }
    double MaximumApplicationRate { [DispId(13)] get; }
    bool IsNotificationRequired { [DispId(14)] get; }
    double MaximumWindSpeed { [DispId(15)] get; }
    double ProductDensity { [DispId(16)] get; }
    double PackageSize { [DispId(17)] get; }
    double RequiredBufferDistance { [DispId(18)] get; }
    double SeedPlantDensity { [DispId(19)] get; }

    /// <summary>
    /// The components of a mix, each an ICNHV2ProductComp.
    /// </summary>
    ICNHV2ProductCompColl ProductMixComponentCollection { [DispId(20)] [return: MarshalAs(UnmanagedType.Interface)] get; }
}

/// <summary>
/// A field boundary: outer polygons and the inner polygons (holes) inside them.
/// </summary>
[ComImport] [Guid("276BDC26-32BB-40EA-80E6-C7489F05D768")]
public interface ICNHV2Boundary
{
    DateTime DateCreated { [DispId(1)] get; }
    ICNHV2BoundaryPolygonColl BoundaryPolygonCollection { [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }
}

/// <summary>
/// One property of a dataset, section or task. Value is a VARIANT: a double for amounts, a string
/// for SUIDs, names and serial numbers, the enum for ProductForm and ProductUsage.
/// </summary>
[ComImport] [Guid("AD712EAE-667E-4D62-935A-2633C39BFD14")]
public interface ICNHV2Property
{
    CNHV2PropertyType Type { [DispId(1)] get; }
    object Value { [DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] get; }
}
