// Stand-in for the vendor's Voyager 2 card library (the "CNHVoyager2" COM server), which cannot be
// had here. It implements the interop interfaces of Interop.CNHVoyager2 over plain XML, so that the
// publisher writes a card, the reader reads it back, and a user can write one by hand. The plug-in
// creates CNHV2CardClass, CNHV2SetupCardClass and CNHV2RepositoryClass by their ProgIds.
//
// A card is a folder; a Voyager 2 card has a shared/ folder, and this stand-in keeps the card's
// contents in shared/card.xml. The repository is a folder in the same layout. Elements are named
// after the card records and attributes after their members; enum values are written without their
// type prefix (Type="PolygonOuter" for CNHV2PolygonTypePolygonOuter), numbers and dates in XML form
// (12.5, 2024-05-01T08:30:00). A missing attribute reads as 0, "" or the enum's Undefined value.
//
// <Card>
//   <Grower SUID="G0000001" Name="Smith" />
//   <Farm SUID="F0000001" Name="Home" GrowerSUID="G0000001">
//     <Field SUID="D0000001" Name="North 40">
//       <Boundary DateCreated="...">
//         <Polygon Type="PolygonOuter"><Point Latitude="40.1" Longitude="-88.2" />...</Polygon>
//         <Polygon Type="PolygonInner">...</Polygon>                  (a hole in the outer polygon)
//       </Boundary>
//       <Guidance SUID Name SwathType="Line|Curve|Pivot|Spiral|FieldSwath|MultiSwathPlus|..."
//                 SwathWidth DateCreated DateModified NumberOfHeadlands SwathGroup SwathNumber>
//         <Point .../>...</Guidance>
//       <Obstacle Name Type="PolygonOuter|ObstaclePolyline" ObstacleType="Possible|NotPossible"
//                 ObstacleSubType="Fence|Pond|Road|..."><Point .../>...</Obstacle>
//       <Prescription SUID Name PrescriptionType="Polygon" ProductSUID ProductForm="Liquid"
//                     DefaultApplicationRate DateCreated>           (zones: one polygon each, and
//         <Polygon Type="PolygonOuter"><Point .../>...</Polygon>...  the zones' rates in the same
//         <Attribute Type="TargetRate" Value="12.5" />...            order)
//       </Prescription>
//       <Prescription ... PrescriptionType="Raster">                 (a grid from its south-west
//         <Grid Latitude Longitude CellWidth CellHeight NumRows NumColumns />  corner, in degrees;
//         <Attribute Type="TargetRate" Value="12.5" IsValid="true" />...  one cell per attribute,
//       </Prescription>                                               row by row from the south)
//       <VarietyZones><Grid .../><Attribute IsValid ProductSUID />...</VarietyZones>
//       <Task SUID Name TaskStartTime OperationType="GrainHarvest" OperationInstance CropID
//             VehicleSUID VehicleName OperatorSUID OperatorName ImplementSUID ImplementName TagName
//             InWorkTime OutOfWorkTime AreaSummary>             (times in seconds, area in acres)
//         <Property Type="MonitorSerialNumber" Value="..." />...        (AdditionalProperties)
//         <FieldNotes ObservationTime SkyCondition WindSpeed WindDirection Temperature Humidity
//                     SoilTexture SoilCondition MoistureCondition CropResidue SprayTipSUID
//                     SprayTipName Note1 Note2 Note3 Note4 Note5 />
//         <Dataset ID="1" Type="GrainHarvest|Cotton|AppRate|MarkerLog|VehiclePerformance|...">
//           <Property Type="YieldWetSummary" Value="..." />...
//           <Sample ID Timestamp Latitude Longitude Heading SamplingInterval Distance Width
//                   Elevation GPSFixStatus="RtkFix" WorkStatus="InWork" LeftEdgeLatitude
//                   LeftEdgeLongitude RightEdgeLatitude RightEdgeLongitude>
//             <Attribute Type="SampleCropFlow" Value="..." IsValid="true" />...
//             <Section><Property Type="SectionSwathWidth" Value="..." /><Attribute .../>
//               <SubSection><Property .../><Attribute .../></SubSection>...
//             </Section>...
//           </Sample>...
//         </Dataset>...
//       </Task>
//     </Field>
//   </Farm>
//   <Operator SUID Name />   <Tag SUID Name />   <Marker SUID Name IsLatched />
//   <Product SUID Name Form="Liquid" Usage="Herbicide" CropID IsMix IsFormula MixTotalAmount
//            IsRestricted EPANumber Manufacturer DefaultApplicationRate MinimumApplicationRate
//            MaximumApplicationRate IsNotificationRequired MaximumWindSpeed ProductDensity
//            PackageSize RequiredBufferDistance SeedPlantDensity>
//     <Component SUID="..." Amount="..." />...                              (the parts of a mix)
//   </Product>
// </Card>
//
// Attribute and property values are numbers, except types named ...SUID, ...Name, ...Text and
// ...SerialNumber (text) and the ProductForm and ProductUsage properties (enum names). A task has
// spatial data when it has samples; samples with the same ID in several datasets are one position.
// A sample's SampleSubSectionCollection holds the sub-sections of all its sections.
// Synchronizing merges a card into the repository by SUID: an element with a SUID updates the one
// with the same SUID or is added; elements without one (boundary, obstacles, datasets) replace
// those of the same name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using CNHVoyager2;

namespace CNHVoyager2Card;

[ComVisible(true)]
[ProgId("CNHVoyager2.CNHV2Card")]
public class CNHV2CardClass : CNHV2Card
{
    internal XElement Root = new XElement("Card");

    public void OpenCard(string card_path) => Root = Xml.Load(card_path);

    public CNHV2GrowerColl GrowerCollection => new Coll(Root, "Grower");
    public CNHV2FarmColl FarmCollection => new Coll(Root, "Farm");
    public CNHV2OperatorColl OperatorCollection => new Coll(Root, "Operator");
    public CNHV2ProductColl ProductCollection => new Coll(Root, "Product");
    public CNHV2TagColl TagCollection => new Coll(Root, "Tag");
}

[ComVisible(true)]
[ProgId("CNHVoyager2.CNHV2SetupCard")]
public class CNHV2SetupCardClass : CNHV2SetupCard
{
    internal XElement Root = new XElement("Card");
    private string _path;

    public void OpenCard(string card_path)
    {
        _path = card_path;
        Root = new XElement("Card");
    }

    public void WriteCard() => Xml.Save(_path, Root);

    public CNHV2SetupGrowerColl SetupGrowerCollection => new Coll(Root, "Grower");
    public CNHV2SetupFarmColl SetupFarmCollection => new Coll(Root, "Farm");
    public CNHV2SetupOperatorColl SetupOperatorCollection => new Coll(Root, "Operator");
    public CNHV2SetupProductColl SetupProductCollection => new Coll(Root, "Product");
    public ICNHV2SetupMarkerColl SetupMarkerCollection => new Coll(Root, "Marker");
    public ICNHV2SetupTagColl SetupTagCollection => new Coll(Root, "Tag");
}

[ComVisible(true)]
[ProgId("CNHVoyager2.CNHV2Repository")]
public class CNHV2RepositoryClass : CNHV2Repository
{
    private string _path;

    public void OpenRepository(string repository_path) => _path = repository_path;

    public void Synchronize(CNHV2Card card) => Merge(((CNHV2CardClass)card).Root);

    public void SynchronizeSetup(CNHV2SetupCard setup_card) => Merge(((CNHV2SetupCardClass)setup_card).Root);

    private void Merge(XElement card)
    {
        var root = Xml.Load(_path);
        Xml.Merge(root, card);
        Xml.Save(_path, root);
    }
}

internal static class Xml
{
    private static string FileOf(string folder) => Path.Combine(Path.Combine(folder, "shared"), "card.xml");

    public static XElement Load(string folder) => File.Exists(FileOf(folder)) ? XElement.Load(FileOf(folder)) : new XElement("Card");

    public static void Save(string folder, XElement root)
    {
        Directory.CreateDirectory(Path.Combine(folder, "shared"));
        root.Save(FileOf(folder));
    }

    public static string NewSUID() => Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();

    public static void Merge(XElement target, XElement source)
    {
        foreach (var attribute in source.Attributes())
            target.SetAttributeValue(attribute.Name, attribute.Value);
        foreach (var name in source.Elements().Where(e => e.Attribute("SUID") == null).Select(e => e.Name).Distinct().ToList())
            target.Elements(name).Where(e => e.Attribute("SUID") == null).Remove();
        foreach (var element in source.Elements())
        {
            var suid = (string)element.Attribute("SUID");
            var match = suid == null ? null : target.Elements(element.Name).FirstOrDefault(e => (string)e.Attribute("SUID") == suid);
            if (match != null)
                Merge(match, element);
            else
                target.Add(new XElement(element));
        }
    }

    // CNHV2SwathTypeLine <-> "Line"; a number or the full member name is read too, and nothing
    // reads as the enum's Undefined value (65535).
    public static string Short(object value) => value.ToString().StartsWith(value.GetType().Name) ? value.ToString().Substring(value.GetType().Name.Length) : value.ToString();

    public static E Parse<E>(string text) where E : struct
    {
        if (string.IsNullOrEmpty(text))
            return (E)Enum.ToObject(typeof(E), 65535);
        return Enum.TryParse(typeof(E).Name + text, out E value) ? value : (E)Enum.Parse(typeof(E), text);
    }
}

/// <summary>
/// One card record: an XML element that answers as whichever interop record it stands for.
/// </summary>
public class Item : CNHV2Grower, CNHV2Farm, CNHV2Field, CNHV2Boundary, ICNHV2BoundaryPolygon, ICNHV2Guidance,
    ICNHV2Obstacle, CNHV2Prescription, CNHV2SpatialGrid, CNHV2SpatialPoint, CNHV2SpatialPolygon, CNHV2Task,
    ICNHV2Dataset, CNHV2DatasetSample, ICNHV2SampleSection, ICNHV2SampleSubSection, CNHV2Attribute, ICNHV2Property,
    ICNHV2FieldNotes, CNHV2Operator, CNHV2Product, ICNHV2ProductComp, ICNHV2Tag,
    CNHV2SetupGrower, CNHV2SetupFarm, CNHV2SetupField, ICNHV2SetupBoundary, ICNHV2SetupBoundaryPolygon,
    CNHV2SetupGuidance, CNHV2SetupObstacle, ICNHV2SetupPrescription, ICNHV2VarietyZones, CNHV2SetupOperator,
    CNHV2SetupProduct, ICNHV2SetupMarker, ICNHV2SetupTag
{
    internal readonly XElement X;
    private XElement[] _cells;

    // One object per element, as the card library hands back the same object each time.
    private Item(XElement x)
    {
        X = x;
        x.AddAnnotation(this);
    }

    internal static Item Of(XElement x) => x == null ? null : x.Annotation<Item>() ?? new Item(x);

    private string S([CallerMemberName] string name = null) => (string)X.Attribute(name) ?? "";
    private double D([CallerMemberName] string name = null) => (double?)X.Attribute(name) ?? 0;
    private int I([CallerMemberName] string name = null) => (int?)X.Attribute(name) ?? 0;
    private bool B([CallerMemberName] string name = null) => (bool?)X.Attribute(name) ?? false;
    private DateTime T([CallerMemberName] string name = null) => (DateTime?)X.Attribute(name) ?? DateTime.MinValue;
    private E En<E>([CallerMemberName] string name = null) where E : struct => Xml.Parse<E>((string)X.Attribute(name));
    internal void Set(object value, [CallerMemberName] string name = null) => X.SetAttributeValue(name, value is Enum ? Xml.Short(value) : value);
    private Coll C(string name) => new Coll(X, name);

    // Identity and names
    public string SUID => S();
    public string Name { get => S(); set => Set(value); }
    public string GrowerSUID => S();
    public string GrowerName => (string)X.AncestorsAndSelf().Last().Elements("Grower").FirstOrDefault(g => (string)g.Attribute("SUID") == GrowerSUID)?.Attribute("Name") ?? "";
    public CNHV2SetupGrower SetupGrower { set => Set(value.SUID, "GrowerSUID"); }

    // Farm and field
    public CNHV2FieldColl FieldCollection => C("Field");
    public CNHV2SetupFieldColl SetupFieldCollection => C("Field");
    public CNHV2TaskColl TaskCollection => C("Task");
    public CNHV2PrescriptionColl PrescriptionCollection => C("Prescription");
    public ICNHV2SetupPrescriptionColl SetupPrescriptionCollection => C("Prescription");
    public CNHV2GuidanceColl GuidanceCollection => C("Guidance");
    public CNHV2SetupGuidanceColl SetupGuidanceCollection => C("Guidance");
    public CNHV2Boundary Boundary => Of(X.Element("Boundary") ?? new XElement("Boundary"));

    public ICNHV2SetupBoundary SetupBoundary
    {
        get
        {
            if (X.Element("Boundary") == null)
                X.Add(new XElement("Boundary", new XAttribute("DateCreated", DateTime.Now)));
            return Of(X.Element("Boundary"));
        }
    }

    public object GetAdditionalInterface(CNHV2DAdditionalInterface interface_type)
    {
        switch (interface_type)
        {
            case CNHV2DAdditionalInterface.CNHV2AdditionalInterfaceObstacle:
            case CNHV2DAdditionalInterface.CNHV2AdditionalInterfaceSetupObstacle:
                return C("Obstacle");
            case CNHV2DAdditionalInterface.CNHV2AdditionalInterfaceFieldNotes:
                return Of(X.Element("FieldNotes"));
        }
        return null;
    }

    public ICNHV2VarietyZones CreateVarietyZones(double Latitude, double Longitude, double CellWidth, double CellHeight, int NumRows, int NumColumns)
    {
        var zones = Of(new XElement("VarietyZones"));
        X.Add(zones.X);
        zones.AddGrid(Latitude, Longitude, CellWidth, CellHeight, NumRows, NumColumns);
        return zones;
    }

    // Boundary, polygons, points and obstacles
    public DateTime DateCreated { get => T(); set => Set(value); }
    public ICNHV2BoundaryPolygonColl BoundaryPolygonCollection => C("Polygon");

    public ICNHV2SetupBoundaryPolygon NewSetupBoundaryPolygon(CNHV2PolygonType Type)
    {
        var polygon = C("Polygon").New(false);
        polygon.Set(Type, "Type");
        return polygon;
    }

    public CNHV2SpatialPolygon SpatialPolygon => this;
    CNHV2PolygonType ICNHV2SpatialPolygon.Type => En<CNHV2PolygonType>("Type");
    public CNHV2SpatialPointColl SpatialPointCollection => C("Point");
    public double Latitude { get => D(); set => Set(value); }
    public double Longitude { get => D(); set => Set(value); }
    public CNHV2ObstacleType ObstacleType { get => En<CNHV2ObstacleType>(); set => Set(value); }
    public CNHV2BoundaryObstacleType ObstacleSubType { get => En<CNHV2BoundaryObstacleType>(); set => Set(value); }

    // Guidance
    public CNHV2SwathType SwathType { get => En<CNHV2SwathType>(); set => Set(value); }
    public DateTime DateModified { get => T(); set => Set(value); }
    public double SwathWidth { get => D(); set => Set(value); }
    public int NumberOfHeadlands { get => I(); set => Set(value); }
    public string SwathGroup { get => S(); set => Set(value); }
    public int SwathNumber { get => I(); set => Set(value); }

    // Prescriptions and grids
    public CNHV2SpatialPolygonColl SpatialPolygonCollection => C("Polygon");
    public CNHV2AttributeColl AttributeCollection => C("Attribute");
    public CNHV2ProductForm ProductForm { get => En<CNHV2ProductForm>(); set => Set(value); }
    public double DefaultApplicationRate { get => D(); set => Set(value); }
    public string ProductSUID { get => S(); set => Set(value); }
    public CNHV2PrescriptionType PrescriptionType => En<CNHV2PrescriptionType>();
    public CNHV2SpatialGrid SpatialGrid => Of(X.Element("Grid"));
    public CNHV2SpatialGrid NewGrid(double Latitude, double Longitude, double CellWidth, double CellHeight, int NumRows, int NumColumns) => AddGrid(Latitude, Longitude, CellWidth, CellHeight, NumRows, NumColumns);

    public CNHV2SpatialPolygon NewPolygon(double Value)
    {
        var polygon = C("Polygon").New(false);
        polygon.Set(CNHV2PolygonType.CNHV2PolygonTypePolygonOuter, "Type");
        X.Add(new XElement("Attribute", new XAttribute("Type", "TargetRate"), new XAttribute("Value", Value)));
        return polygon;
    }

    public void SetAttributeValue(int Index, double Value)
    {
        Cell(Index).SetAttributeValue("Type", "TargetRate");
        Cell(Index).SetAttributeValue("Value", Value);
    }

    public CNHV2SpatialGrid Grid => Of(X.Element("Grid"));
    public void AssignProduct(int Index, CNHV2SetupProduct product) => Cell(Index).SetAttributeValue("ProductSUID", product.SUID);
    public double CellWidth { get => D(); set => Set(value); }
    public double CellHeight { get => D(); set => Set(value); }
    public int NumRows { get => I(); set => Set(value); }
    public int NumColumns { get => I(); set => Set(value); }
    public int IndexForCell(int row, int col) => row * NumColumns + col;
    public void SetCellValid(int Index, bool valid) => Cell(Index).SetAttributeValue("IsValid", valid);

    private Item AddGrid(double latitude, double longitude, double cellWidth, double cellHeight, int rows, int columns)
    {
        var grid = Of(new XElement("Grid"));
        X.Add(grid.X);
        grid.Latitude = latitude;
        grid.Longitude = longitude;
        grid.CellWidth = cellWidth;
        grid.CellHeight = cellHeight;
        grid.NumRows = rows;
        grid.NumColumns = columns;
        for (int i = 0; i < rows * columns; i++)
            X.Add(new XElement("Attribute", new XAttribute("IsValid", false)));
        return grid;
    }

    // The grid's cells are the attributes of the element holding the grid.
    private XElement Cell(int index) => (_cells ??= (X.Name == "Grid" ? X.Parent : X).Elements("Attribute").ToArray())[index];

    // Tasks, datasets, samples, sections
    public DateTime TaskStartTime => T();
    public CNHV2OperationType OperationType => En<CNHV2OperationType>();
    public int OperationInstance => I();
    public int CropID { get => I(); set => Set(value); }
    public string VehicleSUID => S();
    public string VehicleName => S();
    public string OperatorSUID => S();
    public string OperatorName => S();
    public string ImplementSUID => S();
    public string ImplementName => S();
    public string TagName => S();
    public int InWorkSampleCount => Positions.Count(p => p.Any(s => Xml.Parse<CNHV2WorkStatusType>((string)s.Attribute("WorkStatus")) == CNHV2WorkStatusType.CNHV2WorkStatusTypeInWork));
    public int OutOfWorkSampleCount => Positions.Count() - InWorkSampleCount;
    public int InWorkTime => I();
    public int OutOfWorkTime => I();
    public double AreaSummary => D();
    public CNHV2DatasetColl DatasetCollection => C("Dataset");
    public CNHV2PropertyColl AdditionalProperties => C("Property");
    public bool HasSpatialData => Positions.Any();
    private IEnumerable<IGrouping<string, XElement>> Positions => X.Descendants("Sample").GroupBy(s => (string)s.Attribute("ID"));

    int ICNHV2Dataset.ID => I("ID");
    CNHV2DatasetType ICNHV2Dataset.Type => En<CNHV2DatasetType>("Type");
    public CNHV2DatasetSampleColl DatasetSampleCollection => C("Sample");
    public CNHV2PropertyColl PropertyCollection => C("Property");

    // The samples are read from the XML on each use, so there is nothing to free.
    public void FreeSampleCollection() { }

    uint ICNHV2DatasetSample.ID => (uint?)X.Attribute("ID") ?? 0;
    public double SamplingInterval => D();
    public double Distance => D();
    public double Width => D();
    public double Heading => D();
    public double Elevation => D();
    public CNHV2GPSFixStatus GPSFixStatus => En<CNHV2GPSFixStatus>();
    public CNHV2WorkStatusType WorkStatus => En<CNHV2WorkStatusType>();
    public DateTime Timestamp => T();
    public CNHV2SampleSectionColl SampleSectionCollection => C("Section");
    // A sample's sub-sections are those of all its sections.
    public CNHV2SampleSubSectionColl SampleSubSectionCollection => new Coll(X, "SubSection", true);
    public double LeftEdgeLatitude => D();
    public double LeftEdgeLongitude => D();
    public double RightEdgeLatitude => D();
    public double RightEdgeLongitude => D();

    // Attributes and properties
    CNHV2AttributeType ICNHV2Attribute.Type => En<CNHV2AttributeType>("Type");
    CNHV2PropertyType ICNHV2Property.Type => En<CNHV2PropertyType>("Type");
    public bool IsValid => (bool?)X.Attribute("IsValid") ?? true;

    public object Value
    {
        get
        {
            string text = S();
            string type = X.Name == "Property" ? Xml.Short(En<CNHV2PropertyType>("Type")) : Xml.Short(En<CNHV2AttributeType>("Type"));
            if (type == "ProductForm")
                return Xml.Parse<CNHV2ProductForm>(text);
            if (type == "ProductUsage")
                return Xml.Parse<CNHV2ProductUsage>(text);
            if (new[] { "SUID", "Name", "Text", "SerialNumber" }.Any(type.EndsWith))
                return text;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number : double.NaN;
        }
    }

    // Field notes
    public DateTime ObservationTime => T();
    public CNHV2SkyCondition SkyCondition => En<CNHV2SkyCondition>();
    public double WindSpeed => D();
    public CNHV2WindDirection WindDirection => En<CNHV2WindDirection>();
    public double Temperature => D();
    public double Humidity => D();
    public CNHV2SoilTexture SoilTexture => En<CNHV2SoilTexture>();
    public CNHV2SoilCondition SoilCondition => En<CNHV2SoilCondition>();
    public CNHV2MoistureCondition MoistureCondition => En<CNHV2MoistureCondition>();
    public CNHV2CropResidue CropResidue => En<CNHV2CropResidue>();
    public string SprayTipSUID => S();
    public string SprayTipName => S();
    public string Note1 => S();
    public string Note2 => S();
    public string Note3 => S();
    public string Note4 => S();
    public string Note5 => S();

    // Products, mix components and markers
    public CNHV2ProductForm Form { get => En<CNHV2ProductForm>(); set => Set(value); }
    public CNHV2ProductUsage Usage { get => En<CNHV2ProductUsage>(); set => Set(value); }
    public bool IsMix { get => B(); set => Set(value); }
    public bool IsFormula { get => B(); set => Set(value); }
    public double MixTotalAmount { get => D(); set => Set(value); }
    public bool IsRestricted { get => B(); set => Set(value); }
    public string EPANumber { get => S(); set => Set(value); }
    public string Manufacturer { get => S(); set => Set(value); }
    public double MinimumApplicationRate { get => D(); set => Set(value); }
    public double MaximumApplicationRate { get => D(); set => Set(value); }
    public bool IsNotificationRequired => B();
    public double MaximumWindSpeed => D();
    public double ProductDensity => D();
    public double PackageSize => D();
    public double RequiredBufferDistance => D();
    public double SeedPlantDensity => D();
    public ICNHV2ProductCompColl ProductMixComponentCollection => C("Component");
    public ICNHV2SetupMixComponentColl SetupProductMixComponentCollection => C("Component");
    public double Amount => D();
    public bool IsLatched { set => Set(value); }
}

/// <summary>
/// The elements of one name below an element, as whichever interop collection is asked for.
/// </summary>
public class Coll : CNHV2GrowerColl, CNHV2FarmColl, CNHV2FieldColl, CNHV2GuidanceColl, ICNHV2ObstacleColl,
    CNHV2PrescriptionColl, CNHV2SpatialPointColl, CNHV2SpatialPolygonColl, CNHV2TaskColl, CNHV2DatasetColl,
    CNHV2DatasetSampleColl, CNHV2SampleSectionColl, CNHV2SampleSubSectionColl, CNHV2AttributeColl, CNHV2PropertyColl,
    CNHV2OperatorColl, CNHV2ProductColl, ICNHV2ProductCompColl, CNHV2TagColl, ICNHV2BoundaryPolygonColl,
    CNHV2SetupGrowerColl, CNHV2SetupFarmColl, CNHV2SetupFieldColl, CNHV2SetupGuidanceColl, ICNHV2SetupObstacleColl,
    CNHV2SetupOperatorColl, CNHV2SetupProductColl, ICNHV2SetupPrescriptionColl, ICNHV2SetupMixComponentColl,
    ICNHV2SetupMarkerColl, ICNHV2SetupTagColl
{
    private readonly XElement _owner;
    private readonly string _name;
    private readonly bool _deep;

    public Coll(XElement owner, string name, bool deep = false)
    {
        _deep = deep;
        _owner = owner;
        _name = name;
    }

    private IEnumerable<XElement> Elements => _deep ? _owner.Descendants(_name) : _owner.Elements(_name);

    private IEnumerable<Item> Items => Elements.Select(Item.Of);

    public IEnumerator GetEnumerator() => Items.GetEnumerator();

    public int Count => Elements.Count();

    // Indexes start at 1, as in the card library's collections.
    CNHV2DatasetSample ICNHV2DatasetSampleColl.this[int Index] => Items.ElementAt(Index - 1);
    CNHV2SpatialPoint ICNHV2SpatialPointColl.this[int Index] => Items.ElementAt(Index - 1);

    public bool IsAttributeInColl(CNHV2AttributeType Type, ref CNHV2Attribute foundObj)
    {
        foundObj = Items.FirstOrDefault(a => ((ICNHV2Attribute)a).Type == Type);
        return foundObj != null;
    }

    internal Item New(bool withSUID = true)
    {
        var element = new XElement(_name);
        if (withSUID)
            element.SetAttributeValue("SUID", Xml.NewSUID());
        _owner.Add(element);
        return Item.Of(element);
    }

    // An object added from an existing card keeps its SUID and name.
    private Item Copy(string suid, string name)
    {
        var item = New(false);
        item.Set(suid, "SUID");
        item.Name = name;
        return item;
    }

    public void NewSetupGrower(out CNHV2SetupGrower grower) => grower = New();
    public void AddGrower(CNHV2Grower grower, out CNHV2SetupGrower result) => result = Copy(grower.SUID, grower.Name);
    public void NewSetupFarm(out CNHV2SetupFarm farm) => farm = New();
    public void AddFarm(CNHV2Farm farm, out CNHV2SetupFarm result) => result = Copy(farm.SUID, farm.Name);
    public void NewSetupField(out CNHV2SetupField field) => field = New();
    public void AddField(CNHV2Field field, out CNHV2SetupField result) => result = Copy(field.SUID, field.Name);
    public void NewSetupOperator(out CNHV2SetupOperator oper) => oper = New();
    public void AddOperator(CNHV2Operator oper, out CNHV2SetupOperator result) => result = Copy(oper.SUID, oper.Name);
    public void NewSetupProduct(out CNHV2SetupProduct product) => product = New();
    public void AddProduct(CNHV2Product product, out CNHV2SetupProduct result) => result = Copy(product.SUID, product.Name);
    public void NewSetupTag(out ICNHV2SetupTag tag) => tag = New();
    public void AddTag(ICNHV2Tag tag, out ICNHV2SetupTag result) => result = Copy(tag.SUID, tag.Name);
    public void NewSetupMarker(out ICNHV2SetupMarker marker) => marker = New();
    public CNHV2SetupGuidance NewSetupGuidance() => New();

    public CNHV2SetupObstacle NewSetupObstacle(CNHV2PolygonType Type)
    {
        var obstacle = New(false);
        obstacle.Set(Type, "Type");
        return obstacle;
    }

    // A zone table reads back as a Polygon prescription, a spatial one as a Raster prescription.
    public ICNHV2SetupPrescription NewTypedPrescription(CNHV2PrescriptionType Type)
    {
        var rx = New();
        rx.Set(Type == CNHV2PrescriptionType.CNHV2PrescriptionTypeTableVariableRate ? CNHV2PrescriptionType.CNHV2PrescriptionTypePolygon
            : Type == CNHV2PrescriptionType.CNHV2PrescriptionTypeSpatialVariableRate ? CNHV2PrescriptionType.CNHV2PrescriptionTypeRaster
            : Type, "PrescriptionType");
        rx.DateCreated = DateTime.Now;
        return rx;
    }

    public CNHV2SpatialPoint NewPoint(double Latitude, double Longitude)
    {
        var point = New(false);
        point.Latitude = Latitude;
        point.Longitude = Longitude;
        return point;
    }

    public void RemoveAll() => _owner.Elements(_name).Remove();

    public void AddComponent(CNHV2SetupProduct product, double amount) => _owner.Add(new XElement(_name, new XAttribute("SUID", product.SUID), new XAttribute("Amount", amount)));
}
