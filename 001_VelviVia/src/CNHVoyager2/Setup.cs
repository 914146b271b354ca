/*
 * COM declarations for writing a setup card. Vyg2SetupCard calls OpenCard in its constructor,
 * reads the six collection properties to build growers, farms, operators, products, markers and
 * tags, and calls WriteCard last. Farms point at a setup grower and hold fields. Each field
 * carries a boundary, guidance, prescriptions, obstacles reached through GetAdditionalInterface,
 * and optional variety zones. Prescriptions and variety zones share the grid model: cell indices
 * come from a CNHV2SpatialGrid and each cell gets a rate or a product.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

/// <summary>
/// A setup card being written. OpenCard names the card folder and starts it empty; the
/// collections create or add setup objects; WriteCard stores them on the card, where a CNHV2Card
/// opened on the same folder reads them back.
/// </summary>
[ComImport] [Guid("A21C198F-74A1-4922-B140-1D24B2F65BA6")]
public interface ICNHV2SetupCard
{
    /// <summary>
    /// Vyg2SetupCard calls this in its constructor, so its collection properties are only ever read
    /// from an opened card.
    /// </summary>
    [DispId(1)]
    void OpenCard([In] [MarshalAs(UnmanagedType.BStr)] string card_path);

    /// <summary>
    /// Vyg2SetupCard.WriteCard calls this before IRepository.SynchronizeSetup, so the repository is
    /// given the setup as it was just written.
    /// </summary>
    [DispId(2)]
    void WriteCard();

    /// <summary>
    /// Growers, farms, operators and products come back as coclass types, while markers and tags
    /// come back as interfaces whose collections hand out new items through out parameters.
    /// </summary>
    CNHV2SetupGrowerColl SetupGrowerCollection { [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    CNHV2SetupFarmColl SetupFarmCollection { [DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    CNHV2SetupOperatorColl SetupOperatorCollection { [DispId(5)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    CNHV2SetupProductColl SetupProductCollection { [DispId(6)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    ICNHV2SetupMarkerColl SetupMarkerCollection { [DispId(7)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    ICNHV2SetupTagColl SetupTagCollection { [DispId(8)] [return: MarshalAs(UnmanagedType.Interface)] get; }
}

// Setup objects get a new SUID when created; one added from an existing card object keeps its
// SUID. Only the members the publisher sets or reads are declared.

[ComImport] [Guid("4713FE4F-D894-4E25-A499-DB75303CEFFF")]
public interface ICNHV2SetupGrower
{
    /// <summary>
    /// Name is write-only here, so the plug-in cannot read back a name it set; SUID is read-only
    /// because the library assigns it.
    /// </summary>
    string Name { [DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    string SUID { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
}

[ComImport] [Guid("11AB6B91-C470-4376-BB8E-7A97CE17CE8D")]
public interface ICNHV2SetupOperator
{
    string Name { [DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    string SUID { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
}

[ComImport] [Guid("6A0CD532-6402-4E6C-8E4A-915007EB00FA")]
public interface ICNHV2SetupTag
{
    string Name { [DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    string SUID { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
}

[ComImport] [Guid("0E7079FC-A6D6-4C9B-8633-F6C440C2574C")]
public interface ICNHV2SetupMarker
{
    string Name { [DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    /// <summary>
    /// Write-only like Name; nothing declared here reads a marker's latch state back.
    /// </summary>
    bool IsLatched { [DispId(2)] [param: In] set; }
}

[ComImport] [Guid("FF067320-E349-4CF2-BC98-CC5128B310EE")]
public interface ICNHV2SetupFarm
{
    string Name { [DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    string SUID { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    /// <summary>
    /// A farm is linked to a setup grower object, not to a SUID string.
    /// </summary>
    CNHV2SetupGrower SetupGrower { [DispId(3)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
    CNHV2SetupFieldColl SetupFieldCollection { [DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }
}

[ComImport] [Guid("F970357B-B416-4283-9E30-B72AF1B66F80")]
public interface ICNHV2SetupField
{
    string Name { [DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    string SUID { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    /// <summary>
    /// Get-only: polygons are added through NewSetupBoundaryPolygon on the returned object rather
    /// than by assigning a boundary.
    /// </summary>
    ICNHV2SetupBoundary SetupBoundary { [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    CNHV2SetupGuidanceColl SetupGuidanceCollection { [DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    ICNHV2SetupPrescriptionColl SetupPrescriptionCollection { [DispId(5)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    /// <summary>
    /// CNHV2AdditionalInterfaceSetupObstacle gives the field's ICNHV2SetupObstacleColl.
    /// </summary>
    [DispId(6)]
    [return: MarshalAs(UnmanagedType.IUnknown)]
    object GetAdditionalInterface([In] CNHV2DAdditionalInterface interface_type);

    /// <summary>
    /// Starts the field's variety zones: a grid whose cells are each assigned a product.
    /// </summary>
    [DispId(7)]
    [return: MarshalAs(UnmanagedType.Interface)]
    ICNHV2VarietyZones CreateVarietyZones([In] double Latitude, [In] double Longitude, [In] double CellWidth,
        [In] double CellHeight, [In] int NumRows, [In] int NumColumns);
}

[ComImport] [Guid("985B9F58-2CF1-4415-9366-8843F40CCDA3")]
public interface ICNHV2SetupBoundary
{
    /// <summary>
    /// Type takes a CNHV2PolygonType; CNHInfo uses the PolygonOuter and PolygonInner values of that
    /// type to tell outer rings from holes.
    /// </summary>
    [DispId(1)]
    [return: MarshalAs(UnmanagedType.Interface)]
    ICNHV2SetupBoundaryPolygon NewSetupBoundaryPolygon([In] CNHV2PolygonType Type);
}

[ComImport] [Guid("D635BC63-D831-48A7-9642-8DBB957E84D8")]
public interface ICNHV2SetupBoundaryPolygon
{
    /// <summary>
    /// Get-only: an outline is written by filling the returned polygon's points, not by assigning a
    /// new polygon.
    /// </summary>
    CNHV2SpatialPolygon SpatialPolygon { [DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }
}

[ComImport] [Guid("F6901210-055F-4217-B371-B3F15CB73F20")]
public interface ICNHV2SetupObstacle
{
    string Name { [DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    /// <summary>
    /// CNHInfo.GetFeatures treats ObstacleTypePossible as passable and maps the subtype to a
    /// feature name, with any unlisted subtype becoming "other".
    /// </summary>
    CNHV2ObstacleType ObstacleType { [DispId(2)] [param: In] set; }
    CNHV2BoundaryObstacleType ObstacleSubType { [DispId(3)] [param: In] set; }
    /// <summary>
    /// GetObstacleWKT reads an outer polygon as POLYGON and anything else as POINT for one point or
    /// LINESTRING for more.
    /// </summary>
    CNHV2SpatialPolygon SpatialPolygon { [DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }
}

/// <summary>
/// IEnumerable together with DefaultMember("Item") lets the collection be walked with foreach; Item
/// itself is not declared.
/// </summary>
[ComImport] [Guid("6A81AA23-7B29-47CA-A697-F22B71C77F6C")] [DefaultMember("Item")]
public interface ICNHV2SetupPrescriptionColl : IEnumerable
{
    /// <summary>
    /// TableVariableRate makes a zone table (NewPolygon per zone); SpatialVariableRate a grid
    /// (NewGrid, then SetAttributeValue per cell). They read back as Polygon and Raster.
    /// </summary>
    [DispId(1)]
    [return: MarshalAs(UnmanagedType.Interface)]
    ICNHV2SetupPrescription NewTypedPrescription([In] CNHV2PrescriptionType Type);
}

[ComImport] [Guid("7C28DC62-087E-48BE-BDD5-FB8400E99CEC")]
public interface ICNHV2SetupPrescription
{
    string Name { [DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    /// <summary>
    /// The product is named by its SUID string, such as the SUID of an ICNHV2SetupProduct, not by
    /// an object reference.
    /// </summary>
    string ProductSUID { [DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    CNHV2ProductForm ProductForm { [DispId(3)] [param: In] set; }
    /// <summary>
    /// The rate is in the card's unit for ProductForm; by CNHInfo.GetProductUnits a DryGranular
    /// product is in pounds and a liquid in gallons.
    /// </summary>
    double DefaultApplicationRate { [DispId(4)] [param: In] set; }

    /// <summary>
    /// The grid has NumRows × NumColumns cells, so 10 rows by 20 columns gives 200 cells, each
    /// rated by its own SetAttributeValue call.
    /// </summary>
    [DispId(5)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CNHV2SpatialGrid NewGrid([In] double Latitude, [In] double Longitude, [In] double CellWidth,
        [In] double CellHeight, [In] int NumRows, [In] int NumColumns);

    /// <summary>
    /// Sets the rate of the grid cell at Index (from the grid's IndexForCell).
    /// </summary>
    [DispId(6)]
    void SetAttributeValue([In] int Index, [In] double Value);

    /// <summary>
    /// Adds a zone with the given rate; its outline goes into the returned polygon's points.
    /// </summary>
    [DispId(7)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CNHV2SpatialPolygon NewPolygon([In] double Value);
}

[ComImport] [Guid("46BAC145-A49D-497A-AA9A-B6A3C34230B5")]
public interface ICNHV2VarietyZones
{
    /// <summary>
    /// Cell indices for AssignProduct come from this grid, as they do for a prescription's
    /// SetAttributeValue.
    /// </summary>
    CNHV2SpatialGrid Grid { [DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    /// <summary>
    /// Takes the setup product object itself, unlike a prescription, which takes a product SUID.
    /// </summary>
    [DispId(2)]
    void AssignProduct([In] int Index, [In] [MarshalAs(UnmanagedType.Interface)] CNHV2SetupProduct product);
}

[ComImport] [Guid("2FB4941A-1DD8-4209-B9B2-F5FEA8EB3307")]
public interface ICNHV2SetupProduct
{
    string Name { [DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    string SUID { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    /// <summary>
    /// Form, Usage, IsMix and IsFormula can be read back; every other product member declared here
    /// is write-only.
    /// </summary>
    CNHV2ProductForm Form { [DispId(3)] get; [DispId(3)] [param: In] set; }
    CNHV2ProductUsage Usage { [DispId(4)] get; [DispId(4)] [param: In] set; }
    int CropID { [DispId(5)] [param: In] set; }
    bool IsMix { [DispId(6)] get; [DispId(6)] [param: In] set; }
    /// <summary>
    /// Used when IsFormula is false: with MixTotalAmount 100, a component amount of 25 stands for
    /// 25 percent of the mix, which is 25 units.
    /// </summary>
    double MixTotalAmount { [DispId(7)] [param: In] set; }
    bool IsRestricted { [DispId(8)] [param: In] set; }
    string EPANumber { [DispId(9)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    string Manufacturer { [DispId(10)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    double DefaultApplicationRate { [DispId(11)] [param: In] set; }
    double MinimumApplicationRate { [DispId(12)] [param: In] set; }
    double MaximumApplicationRate { [DispId(13)] [param: In] set; }

    /// <summary>
    /// A formula mix holds component amounts in the product's rate unit; otherwise they are
    /// percentages of MixTotalAmount.
    /// </summary>
    bool IsFormula { [DispId(14)] get; [DispId(14)] [param: In] set; }
    ICNHV2SetupMixComponentColl SetupProductMixComponentCollection { [DispId(15)] [return: MarshalAs(UnmanagedType.Interface)] get; }
}

[ComImport] [Guid("49C74E2C-AB28-4337-97E8-90CA961AEC9C")] [DefaultMember("Item")]
public interface ICNHV2SetupMixComponentColl : IEnumerable
{
    [DispId(1)]
    void RemoveAll();

    /// <summary>
    /// amount is read according to the owning product's IsFormula: a rate-unit quantity when it is
    /// true, a percentage of MixTotalAmount when it is false.
    /// </summary>
    [DispId(2)]
    void AddComponent([In] [MarshalAs(UnmanagedType.Interface)] CNHV2SetupProduct product, [In] double amount);
}

[ComImport] [Guid("52BC0BC0-E540-447F-A123-85238B9A1071")] [DefaultMember("Item")]
public interface ICNHV2SetupMarkerColl : IEnumerable
{
    /// <summary>
    /// The new marker comes back through the out parameter rather than as a return value, unlike
    /// NewTypedPrescription.
    /// </summary>
    [DispId(4)]
    void NewSetupMarker([MarshalAs(UnmanagedType.Interface)] out ICNHV2SetupMarker marker);
}

[ComImport] [Guid("27D94C4C-7AAF-42B9-9684-33ED8B1EE3C2")] [DefaultMember("Item")]
public interface ICNHV2SetupTagColl : IEnumerable
{
    [DispId(4)]
    void NewSetupTag([MarshalAs(UnmanagedType.Interface)] out ICNHV2SetupTag tag);

    /// <summary>
    /// Takes a tag read from a card and returns through result the matching setup tag on this card;
    /// NewSetupTag instead starts a new one.
    /// </summary>
    [DispId(5)]
    void AddTag([In] [MarshalAs(UnmanagedType.Interface)] ICNHV2Tag tag,
        [MarshalAs(UnmanagedType.Interface)] out ICNHV2SetupTag result);
}
