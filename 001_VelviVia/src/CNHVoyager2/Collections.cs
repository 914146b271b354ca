/*
 * Declares the card collection interfaces as COM imports whose only shared member is GetEnumerator
 * from IEnumerable. Items are reached by foreach or LINQ Cast and come back as object until they
 * are cast. DefaultMember names Item, but no Item member is declared, so C# code cannot index into
 * these collections. Only the task and boundary polygon collections also declare Count.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

namespace CNHVoyager2;

// Collections of card records, walked with foreach through the inherited IEnumerable. Items are
// the matching ICNHV2* record (ICNHV2Grower in CNHV2GrowerColl, and so on).

[ComImport] [Guid("168EA7DB-7E61-4B57-AF97-03867557B6BB")] [DefaultMember("Item")] public interface ICNHV2GrowerColl : IEnumerable { }
[ComImport] [Guid("83691A89-B26B-4C36-AED0-DCFC668A99B0")] [DefaultMember("Item")] public interface ICNHV2FarmColl : IEnumerable { }
[ComImport] [Guid("E9DC7D20-028F-44BC-8245-3FC0F29B9EB0")] [DefaultMember("Item")] public interface ICNHV2FieldColl : IEnumerable { }
[ComImport] [Guid("252955AF-BAF5-4620-A052-ABAE93FB07F4")] [DefaultMember("Item")] public interface ICNHV2OperatorColl : IEnumerable { }
[ComImport] [Guid("26DE53B9-6202-4AB3-A925-2704832658F3")] [DefaultMember("Item")] public interface ICNHV2ProductColl : IEnumerable { }
/// <summary>
/// Returned by ICNHV2Product.ProductMixComponentCollection; Helper.AsEnumerable casts its items to
/// ICNHV2ProductComp.
/// </summary>
[ComImport] [Guid("865B0340-4085-4F42-9558-8092FFC8AEBB")] [DefaultMember("Item")] public interface ICNHV2ProductCompColl : IEnumerable { }
[ComImport] [Guid("49DE759B-A143-47E2-9161-82C41783E292")] [DefaultMember("Item")] public interface ICNHV2TagColl : IEnumerable { }
[ComImport] [Guid("1A53DA79-F496-4FFB-B0CD-46612E08F9D8")] [DefaultMember("Item")] public interface ICNHV2DatasetColl : IEnumerable { }
[ComImport] [Guid("98E79591-0F3A-4619-AEA1-3B4D7610F785")] [DefaultMember("Item")] public interface ICNHV2SampleSectionColl : IEnumerable { }
/// <summary>
/// Helper.FindProperty walks this collection in order and takes the first property of the requested
/// type.
/// </summary>
[ComImport] [Guid("4D0726F8-893A-4BD4-81B8-ABEBD03F6566")] [DefaultMember("Item")] public interface ICNHV2PropertyColl : IEnumerable { }

[ComImport] [Guid("AB62FA53-6170-4DBE-BC3B-3B59F55C9CAD")] [DefaultMember("Item")]
public interface ICNHV2TaskColl : IEnumerable
{
    /// <summary>
    /// Bound at dispatch id 1, the same id that ICNHV2BoundaryPolygonColl uses for its Count.
    /// </summary>
    int Count { [DispId(1)] get; }
}

/// <summary>
/// The boundary's polygons, each an ICNHV2BoundaryPolygon.
/// </summary>
[ComImport] [Guid("BC05DA0A-A2CD-4CE9-9A32-1F0828630943")] [DefaultMember("Item")]
public interface ICNHV2BoundaryPolygonColl : IEnumerable
{
    int Count { [DispId(1)] get; }
}
