/*
 * Declares the card library's coclass types as empty COM-imported interfaces. Each one inherits
 * every member of its ICNHV2* interface and carries its own IID in the Guid attribute. Casting a
 * card object to one of them makes the runtime query the object for that IID, and the cast throws
 * InvalidCastException when the object does not answer it. None has a CoClass attribute, so none
 * can be made with new. The setup types are what Helper's Create and Add wrappers return from the
 * setup collections.
 */
using System.Runtime.InteropServices;

namespace CNHVoyager2;

// Coclass interfaces: each names one of the card library's classes by its default interface.
// The plug-in creates the top-level ones by ProgId ("CNHVoyager2.CNHV2Card",
// "CNHVoyager2.CNHV2SetupCard", "CNHVoyager2.CNHV2Repository"); the card objects hand out the rest.

[ComImport] [Guid("1F59E716-D2D7-4DFC-8806-C857DA48B631")] public interface CNHV2Card : ICNHV2Card { }
[ComImport] [Guid("77DAD734-FC32-4F1C-882A-0A6110C450A7")] public interface CNHV2Repository : ICNHV2Repository { }
/// <summary>
/// Helper.Add(ICNHV2SetupGrowerColl, CNHV2Grower) takes a grower of this type and returns the setup
/// grower the collection gives for it.
/// </summary>
[ComImport] [Guid("B3BDA063-E9B3-4152-9DD8-9A6F635E9A91")] public interface CNHV2Grower : ICNHV2Grower { }
[ComImport] [Guid("B6055ADD-FEA1-4A12-81D4-57AD0435C282")] public interface CNHV2GrowerColl : ICNHV2GrowerColl { }
/// <summary>
/// Passed to Helper.Add with a setup farm collection, in the same way as the grower is passed with
/// a setup grower collection.
/// </summary>
[ComImport] [Guid("461A55BA-0CC5-4440-918D-7B129267BCAE")] public interface CNHV2Farm : ICNHV2Farm { }
[ComImport] [Guid("F4E4C2D6-8F83-4798-A0A6-2ACD78DB7E93")] public interface CNHV2FarmColl : ICNHV2FarmColl { }
/// <summary>
/// Helper.GetField casts each item of a farm's FieldCollection to this type before it compares
/// SUIDs, so every item the search reaches must answer this IID.
/// </summary>
[ComImport] [Guid("1E3CA122-A34D-41B0-B211-0067F9905C8E")] public interface CNHV2Field : ICNHV2Field { }
[ComImport] [Guid("66825EEE-EE8F-44B4-A6B4-AFE48B5A7E89")] public interface CNHV2FieldColl : ICNHV2FieldColl { }
[ComImport] [Guid("300846AF-13FA-4349-A3EE-CFC114C398A3")] public interface CNHV2Boundary : ICNHV2Boundary { }
/// <summary>
/// Helper.AsEnumerable casts its items to ICNHV2Guidance when CNHInfo.GetGuidance walks a field's
/// guidance lines.
/// </summary>
[ComImport] [Guid("21D9C3F9-A8D5-46DC-9615-D1791BC3DA0E")] public interface CNHV2GuidanceColl : ICNHV2GuidanceColl { }
[ComImport] [Guid("AF71F869-E5B8-4187-AFBE-BFDE750AE6E6")] public interface CNHV2Prescription : ICNHV2Prescription { }
[ComImport] [Guid("86A5871B-13A7-4305-BDA9-669C7B41B81F")] public interface CNHV2PrescriptionColl : ICNHV2PrescriptionColl { }
[ComImport] [Guid("41DFD823-F4BE-4EE8-AE9B-7C32287EF915")] public interface CNHV2SpatialGrid : ICNHV2SpatialGrid { }
[ComImport] [Guid("36D9F09F-306D-47F5-A9A0-F0CEA73F4958")] public interface CNHV2SpatialPoint : ICNHV2SpatialPoint { }
[ComImport] [Guid("01195CF2-A1FA-4F5D-9F54-373098E44925")] public interface CNHV2SpatialPointColl : ICNHV2SpatialPointColl { }
/// <summary>
/// CNHInfo casts each boundary polygon's SpatialPolygon to ICNHV2SpatialPolygon, the interface this
/// type extends.
/// </summary>
[ComImport] [Guid("BB706EEF-02CE-486A-A714-365FAE42D6C2")] public interface CNHV2SpatialPolygon : ICNHV2SpatialPolygon { }
[ComImport] [Guid("58853B72-0D49-4E2C-B35E-68392D7039FA")] public interface CNHV2SpatialPolygonColl : ICNHV2SpatialPolygonColl { }
/// <summary>
/// Helper.GetTask casts each item of a field's TaskCollection to this type. A task item that lacks
/// this IID throws when the search reaches it.
/// </summary>
[ComImport] [Guid("E08AFBEA-BFB5-4420-8791-95F356BFFAEB")] public interface CNHV2Task : ICNHV2Task { }
[ComImport] [Guid("72F7E44D-0F57-40AC-90AA-C9BC0F0F91DF")] public interface CNHV2TaskColl : ICNHV2TaskColl { }
[ComImport] [Guid("80639F83-FDF4-4382-81DF-34B14505BE97")] public interface CNHV2DatasetColl : ICNHV2DatasetColl { }
[ComImport] [Guid("8A66AC5B-0397-4CF3-AE66-2C948A51FEFF")] public interface CNHV2DatasetSample : ICNHV2DatasetSample { }
[ComImport] [Guid("7FE9A933-2CFE-4246-AED2-A6FF9A069F34")] public interface CNHV2DatasetSampleColl : ICNHV2DatasetSampleColl { }
[ComImport] [Guid("43DF381D-FC02-4157-850D-407E18BA407C")] public interface CNHV2SampleSectionColl : ICNHV2SampleSectionColl { }
[ComImport] [Guid("A6377822-83EF-4C4B-A6B9-C63C8F18CDC4")] public interface CNHV2SampleSubSectionColl : ICNHV2SampleSubSectionColl { }
/// <summary>
/// Helper.FindAttribute passes a variable of this type by ref to IsAttributeInColl, then reads
/// IsValid and Value from what comes back.
/// </summary>
[ComImport] [Guid("6B5FB84E-0E3F-4BF1-A664-D37F33293C90")] public interface CNHV2Attribute : ICNHV2Attribute { }
[ComImport] [Guid("D5A97094-2B9C-4200-9E76-BB1BAA7967E0")] public interface CNHV2AttributeColl : ICNHV2AttributeColl { }
[ComImport] [Guid("F005364B-0199-4FBD-8626-4BEC9C116777")] public interface CNHV2PropertyColl : ICNHV2PropertyColl { }
[ComImport] [Guid("19C0EFB4-1D16-4FB8-9298-0B981F6F4DA4")] public interface CNHV2Operator : ICNHV2Operator { }
[ComImport] [Guid("8CDF6653-050F-42E0-95F9-42D7AEEC369D")] public interface CNHV2OperatorColl : ICNHV2OperatorColl { }
[ComImport] [Guid("0AB53E5B-9271-4151-AACA-814A0E252D4E")] public interface CNHV2Product : ICNHV2Product { }
[ComImport] [Guid("611DC88C-A90B-4015-8BB6-44C10FCAA677")] public interface CNHV2ProductColl : ICNHV2ProductColl { }
[ComImport] [Guid("4EDB49EA-761F-4456-9A36-E4039CDEAE04")] public interface CNHV2TagColl : ICNHV2TagColl { }
/// <summary>
/// The setup side mirrors the card side: each setup record type below pairs with a setup collection
/// type.
/// </summary>
[ComImport] [Guid("A8017891-D694-4315-B17F-A296F9C4ED52")] public interface CNHV2SetupCard : ICNHV2SetupCard { }
/// <summary>
/// Helper.Create and Helper.Add return this type, filled through the out parameter of
/// NewSetupGrower or AddGrower.
/// </summary>
[ComImport] [Guid("62D8BA16-4E7D-455B-8985-EA1AEC6DF6AF")] public interface CNHV2SetupGrower : ICNHV2SetupGrower { }
[ComImport] [Guid("EA74CEC4-B510-420A-A457-35F3584C8635")] public interface CNHV2SetupGrowerColl : ICNHV2SetupGrowerColl { }
[ComImport] [Guid("B4F9CF4A-DFD8-4DA6-9494-BF007BADBFD8")] public interface CNHV2SetupFarm : ICNHV2SetupFarm { }
[ComImport] [Guid("A99F08AC-0975-4E80-A99F-33DEBA5472A3")] public interface CNHV2SetupFarmColl : ICNHV2SetupFarmColl { }
/// <summary>
/// Returned the same way for fields, through NewSetupField or AddField.
/// </summary>
[ComImport] [Guid("A8FD8252-F2A4-4989-8D74-8002606DB777")] public interface CNHV2SetupField : ICNHV2SetupField { }
[ComImport] [Guid("0456357A-0588-4BAF-A4AA-9875F494366B")] public interface CNHV2SetupFieldColl : ICNHV2SetupFieldColl { }
[ComImport] [Guid("2752FA72-EED5-4D9D-A960-514348D00A4B")] public interface CNHV2SetupGuidance : ICNHV2SetupGuidance { }
[ComImport] [Guid("34A4442A-17CB-49C0-9735-1B369335A8AC")] public interface CNHV2SetupGuidanceColl : ICNHV2SetupGuidanceColl { }
[ComImport] [Guid("608B7144-D5E0-40F0-844C-B1C7C8234F30")] public interface CNHV2SetupObstacle : ICNHV2SetupObstacle { }
/// <summary>
/// Operators follow the same pattern through NewSetupOperator and AddOperator.
/// </summary>
[ComImport] [Guid("63F7CE78-2566-40A6-91F5-673EBDF8335C")] public interface CNHV2SetupOperator : ICNHV2SetupOperator { }
[ComImport] [Guid("9D0E2D21-8ADE-40AA-8520-E59B0BC5FE21")] public interface CNHV2SetupOperatorColl : ICNHV2SetupOperatorColl { }
/// <summary>
/// Products go through NewSetupProduct and AddProduct. Markers and tags have no coclass type here,
/// so Helper returns their ICNHV2 interfaces instead.
/// </summary>
[ComImport] [Guid("F936FC37-F9B9-4A33-8D89-EC71AC82D154")] public interface CNHV2SetupProduct : ICNHV2SetupProduct { }
[ComImport] [Guid("AB8591A6-D7B5-407E-A061-2649258BCFB5")] public interface CNHV2SetupProductColl : ICNHV2SetupProductColl { }
