/*
 * Declares the COM interop surface through which managed code reads a data card. The enumerations
 * have numeric values that must equal the card library's. The ComImport interfaces are bound by
 * the runtime to COM objects through their GUIDs. Navigation runs from the card to its grower,
 * farm, operator, product and tag collections, from a farm to its fields, and from a field to
 * tasks, boundary, prescriptions and guidance. A dataset exposes its samples, and each sample
 * exposes attributes, sections and sub-sections. Strings travel as BSTRs, nested objects as
 * interface pointers, and dates as OLE Automation dates converted to DateTime.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
namespace CNHVoyager2
{
    /// <summary>
    /// A plain interop type of this assembly, which the plug-in and the card stand-in share. The
    /// GUID must stay the same as the card library's.
    /// </summary>
    [Guid("F2DF4C97-B1DE-441A-8180-BC81E8F7FCD3")]
    public enum CNHV2PrescriptionType
    {
        /// <summary>
        /// Members without initialisers number upward from zero, so Polygon is 0, Raster 1,
        /// TableVariableRate 2 and SpatialVariableRate 3. Inserting or reordering members shifts
        /// these numbers and breaks agreement with the card library, while Undefined is pinned to
        /// 65535 and does not move.
        /// </summary>
        CNHV2PrescriptionTypePolygon,
        CNHV2PrescriptionTypeRaster,
        CNHV2PrescriptionTypeTableVariableRate,
        CNHV2PrescriptionTypeSpatialVariableRate,
        CNHV2PrescriptionTypeUndefined = 65535
    }

    [Guid("F65F386E-9882-4860-AFBB-3D861966B660")]
    public enum CNHV2ProductForm
    {
        /// <summary>
        /// Other is 0 and Unknown is 6, both distinct from Undefined at 65535, so a switch on the
        /// form meets three separate non-specific cases.
        /// </summary>
        CNHV2ProductFormOther,
        CNHV2ProductFormDryGranular,
        CNHV2ProductFormLiquid,
        CNHV2ProductFormPlant,
        CNHV2ProductFormSeed,
        CNHV2ProductFormBulkSeed,
        CNHV2ProductFormUnknown,
        CNHV2ProductFormUndefined = 65535
    }

    [Guid("27FD21E7-344A-4D57-B6B9-9744150FEE04")]
    public enum CNHV2ProductUsage
    {
        /// <summary>
        /// Generic is 0 and Unknown is 8 under the same positional numbering, so the order of these
        /// members is part of the contract with the card library.
        /// </summary>
        CNHV2ProductUsageGeneric,
        CNHV2ProductUsageCarrier,
        CNHV2ProductUsageFertilizer,
        CNHV2ProductUsageHerbicide,
        CNHV2ProductUsageFungicide,
        CNHV2ProductUsageInsecticide,
        CNHV2ProductUsagePesticide,
        CNHV2ProductUsageSeedPlant,
        CNHV2ProductUsageUnknown,
        CNHV2ProductUsageUndefined = 65535
    }

    [Guid("55B4DE22-023A-45DC-BB2D-902D8116634B")]
    public enum CNHV2PropertyType
    {
        /// <summary>
        /// Numbering starts at 1, so no member has the value 0 and default(CNHV2PropertyType) is
        /// not a named value. Counting on from here, YieldWetSummary is 2 and AverageStarchSummary
        /// is 47.
        /// </summary>
        CNHV2PropertyTypeDataDelay = 1,
        CNHV2PropertyTypeYieldWetSummary,
        CNHV2PropertyTypeAverageMoistureSummary,
        CNHV2PropertyTypeMonitorSerialNumber,
        CNHV2PropertyTypeFuelUsedInWork,
        CNHV2PropertyTypeFuelUsedOutofWork,
        CNHV2PropertyTypeTotalEnginePowerInWork,
        CNHV2PropertyTypeTotalEnginePowerOutofWork,
        CNHV2PropertyTypeTotalPercentEnginePowerInWork,
        CNHV2PropertyTypeTotalPercentEnginePowerOutofWork,
        CNHV2PropertyTypeTotalPercentPTOLoadInWork,
        CNHV2PropertyTypeTotalPercentPTOLoadOutofWork,
        CNHV2PropertyTypeTotalPercentTransmissionLoadInWork,
        CNHV2PropertyTypeTotalPercentTransmissionLoadOutofWork,
        CNHV2PropertyTypeTotalPercentSlipInWork,
        CNHV2PropertyTypeSeperatorTime,
        CNHV2PropertyTypeHeaderTime,
        CNHV2PropertyTypeFuelUsedRoading,
        CNHV2PropertyTypeUserEnteredYieldWetSummary,
        CNHV2PropertyTypeProductSUID,
        CNHV2PropertyTypeProductName,
        CNHV2PropertyTypeProductForm,
        CNHV2PropertyTypeProductUsage,
        CNHV2PropertyTypeAreaApplied,
        CNHV2PropertyTypeAmountApplied,
        CNHV2PropertyTypePrescriptionSUID,
        CNHV2PropertyTypeContainerSUID,
        CNHV2PropertyTypeContainerCapacity,
        CNHV2PropertyTypeGPSAntennaZOffset,
        CNHV2PropertyTypeGPSAntennaXOffset,
        CNHV2PropertyTypeGPSAntennaYOffset,
        CNHV2PropertyTypeProductSwathWidth,
        CNHV2PropertyTypeSectionXOffset,
        CNHV2PropertyTypeSectionYOffset,
        CNHV2PropertyTypeSectionSwathWidth,
        CNHV2PropertyTypeAverageProteinSummary,
        CNHV2PropertyTypeAverageOilSummary,
        CNHV2PropertyTypeImplementSUID,
        CNHV2PropertyTypeNumberOfSections,
        CNHV2PropertyTypeNumberOfSubSections,
        CNHV2PropertyTypeUserEnteredCottonMassSummary,
        CNHV2PropertyTypeCottonWeightToBaleConversion,
        CNHV2PropertyTypeCottonLintPercentage,
        CNHV2PropertyTypeCottonMassSummary,
        CNHV2PropertyTypeAccumulatedCounts,
        CNHV2PropertyTypeAccumulatedWeight,
        CNHV2PropertyTypeAverageStarchSummary,
        /// <summary>
        /// The explicit 51 restarts the count, so 48 to 50 have no name here. The members that
        /// follow run from InitialElevatorHours at 52 to RowUnitRidePercentage at 60. A value in
        /// that gap cast to this enum converts without error but matches no member.
        /// </summary>
        CNHV2PropertyTypeInitialEngineHours = 51,
        CNHV2PropertyTypeInitialElevatorHours,
        CNHV2PropertyTypeSingulationPercentage,
        CNHV2PropertyTypeSkipsPercentage,
        CNHV2PropertyTypeMultiplesPercentage,
        CNHV2PropertyTypeCoefficientOfVariation,
        CNHV2PropertyTypeDownForceMargin,
        CNHV2PropertyTypeDownForce,
        CNHV2PropertyTypeGroundContactPercentage,
        CNHV2PropertyTypeRowUnitRidePercentage,
        CNHV2PropertyTypeUndefined = 65535
    }

    [Guid("48EAC4B9-BE1B-490D-956A-AE0633CD50F5")]
    public enum CNHV2SkyCondition
    {
        /// <summary>
        /// Sunny is 0 through Snowy at 6, with Unknown at 7 and Undefined at 65535.
        /// </summary>
        CNHV2SkyConditionSunny,
        CNHV2SkyConditionPartlySunny,
        CNHV2SkyConditionPartlyCloudy,
        CNHV2SkyConditionCloudy,
        CNHV2SkyConditionFoggy,
        CNHV2SkyConditionRainy,
        CNHV2SkyConditionSnowy,
        CNHV2SkyConditionUnknown,
        CNHV2SkyConditionUndefined = 65535
    }

    [Guid("87E0DED8-39EA-43D9-9229-838054DC4EC1")]
    public enum CNHV2SoilCondition
    {
        CNHV2SoilConditionFine,
        CNHV2SoilConditionMedium,
        CNHV2SoilConditionCloddy,
        CNHV2SoilConditionCrust,
        CNHV2SoilConditionUnknown,
        CNHV2SoilConditionUndefined = 65535
    }

    [Guid("EA3EE004-B3FE-4AE8-A199-28EC5154AB2B")]
    public enum CNHV2SoilTexture
    {
        /// <summary>
        /// Sand is 0 and Clay 11 in the positional count, with Unknown at 12, so adding a texture
        /// anywhere but just before Unknown renumbers the ones after it.
        /// </summary>
        CNHV2SoilTextureSand,
        CNHV2SoilTextureLoamySand,
        CNHV2SoilTextureSandyLoam,
        CNHV2SoilTextureSandyClayLoam,
        CNHV2SoilTextureSandyClay,
        CNHV2SoilTextureLoam,
        CNHV2SoilTextureSiltLoam,
        CNHV2SoilTextureSiltClayLoam,
        CNHV2SoilTextureClayLoam,
        CNHV2SoilTextureSilt,
        CNHV2SoilTextureSiltyClay,
        CNHV2SoilTextureClay,
        CNHV2SoilTextureUnknown,
        CNHV2SoilTextureUndefined = 65535
    }

    [Guid("9D0EB656-3432-47F5-BCC6-88ADA4E4975E")]
    public enum CNHV2SwathType
    {
        /// <summary>
        /// Line is 0 up to MultiSwathPlus at 9; PivotMultiPoint and PivotByValues are separate
        /// values from Pivot at 2.
        /// </summary>
        CNHV2SwathTypeLine,
        CNHV2SwathTypeCurve,
        CNHV2SwathTypePivot,
        CNHV2SwathTypeSpiral,
        CNHV2SwathTypeHeading,
        CNHV2SwathTypePivotMultiPoint,
        CNHV2SwathTypePivotByValues,
        CNHV2SwathTypeFieldSwath,
        CNHV2SwathTypeMultiSwath,
        CNHV2SwathTypeMultiSwathPlus,
        CNHV2SwathTypeUndefined = 65535
    }

    [Guid("51DA5B88-947E-409C-9FEE-8D3975F03E21")]
    public enum CNHV2WindDirection
    {
        /// <summary>
        /// The eight compass points take 0 to 7 clockwise from North, then None is 8 and Unknown 9,
        /// so no wind and a direction that is not known are separate values.
        /// </summary>
        CNHV2WindDirectionNorth,
        CNHV2WindDirectionNorthEast,
        CNHV2WindDirectionEast,
        CNHV2WindDirectionSouthEast,
        CNHV2WindDirectionSouth,
        CNHV2WindDirectionSouthWest,
        CNHV2WindDirectionWest,
        CNHV2WindDirectionNorthWest,
        CNHV2WindDirectionNone,
        CNHV2WindDirectionUnknown,
        CNHV2WindDirectionUndefined = 65535
    }

    [Guid("3A3D0427-CCDC-4802-AAB2-79B410B544C1")]
    public enum CNHV2WorkStatusType
    {
        /// <summary>
        /// OutofWork is 0, so a default-initialised value reads as out of work rather than
        /// undefined; InWork is 1 and Roading 2.
        /// </summary>
        CNHV2WorkStatusTypeOutofWork,
        CNHV2WorkStatusTypeInWork,
        CNHV2WorkStatusTypeRoading,
        CNHV2WorkStatusTypeUndefined = 65535
    }

    /// <summary>
    /// ComImport without an InterfaceType attribute makes the runtime treat the interface as dual,
    /// so member order fixes the vtable slots that early-bound calls go through, while the DispIds
    /// serve late-bound callers. Reordering or inserting members in any of these interfaces sends
    /// calls to the wrong slot.
    /// </summary>
    [Guid("5C9BD614-EFE4-4544-A21E-72B5A141AD11")]
    [ComImport()]
    public interface ICNHV2Attribute
    {
        object Value
        {
            // UnmanagedType.Struct marshals the value as a VARIANT, so callers receive a boxed
            // object whose CLR type follows the variant's type and needs testing before it is
            // unboxed.
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispIdAttribute(1)]
            get;
        }

        CNHV2AttributeType Type
        {
            [DispIdAttribute(2)]
            get;
        }

        bool IsValid
        {
            [DispIdAttribute(3)]
            get;
        }
    }

    [Guid("3A3A6A6C-D8AD-4328-BCB6-E398635C16A3")]
    [ComImport()]
    [DefaultMemberAttribute("Item")]
    public interface ICNHV2AttributeColl : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, which lets foreach walk the attributes, and new hides
        /// the IEnumerable member so this marshalled version is the one called.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispIdAttribute(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// The bool answers whether an attribute of the given type is in the collection, and the
        /// match comes back through the in/out reference, so the bool rather than foundObj is what
        /// to test after the call.
        /// </summary>
        [DispIdAttribute(3)]
        bool IsAttributeInColl([In()] CNHV2AttributeType Type, [In()][MarshalAs(UnmanagedType.Interface)] [Out()] ref CNHV2Attribute foundObj);

    }

    [Guid("72C0F341-790D-4D32-B24F-034FC99361F7")]
    [ComImport()]
    public interface ICNHV2BoundaryPolygon
    {
        CNHV2SpatialPolygon SpatialPolygon
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(2)]
            get;
        }
    }

    [Guid("1683494B-3616-4588-BF63-ADDB104BC3F1")]
    [ComImport()]
    public interface ICNHV2Card
    {
        /// <summary>
        /// The path is passed as a BSTR. The method returns nothing, so a failing HRESULT from the
        /// card library surfaces as an exception thrown by the interop layer rather than as a
        /// return value.
        /// </summary>
        [DispIdAttribute(1)]
        void OpenCard([In()][MarshalAs(UnmanagedType.BStr)] string card_path);
        /// <summary>
        /// Collections come back as COM interface pointers held in runtime callable wrappers, so
        /// the underlying COM objects live until the wrappers are collected or released with
        /// Marshal.ReleaseComObject.
        /// </summary>
        CNHV2GrowerColl GrowerCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(2)]
            get;
        }

        CNHV2FarmColl FarmCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(3)]
            get;
        }

        CNHV2OperatorColl OperatorCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(8)]
            get;
        }

        CNHV2ProductColl ProductCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(9)]
            get;
        }

        CNHV2TagColl TagCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(10)]
            get;
        }
    }

    [Guid("AF73EF42-E08B-46EA-8B6A-702F61725A44")]
    [ComImport()]
    public interface ICNHV2Dataset
    {
        /// <summary>
        /// The dataset ID is a signed int while a sample ID is a uint, so sample IDs above
        /// int.MaxValue (2147483647) do not fit in a variable of the dataset's ID type.
        /// </summary>
        int ID
        {
            [DispIdAttribute(1)]
            get;
        }

        CNHV2DatasetSampleColl DatasetSampleCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(2)]
            get;
        }

        CNHV2PropertyColl PropertyCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(3)]
            get;
        }

        CNHV2DatasetType Type
        {
            [DispIdAttribute(4)]
            get;
        }

        [DispIdAttribute(6)]
        void FreeSampleCollection();
    }

    [Guid("AAB74403-507F-4479-BDBD-8DA603F033A1")]
    [ComImport()]
    public interface ICNHV2DatasetSample
    {
        double Longitude
        {
            [DispIdAttribute(1)]
            get;
        }

        double Latitude
        {
            [DispIdAttribute(2)]
            get;
        }

        double SamplingInterval
        {
            [DispIdAttribute(3)]
            get;
        }

        double Distance
        {
            [DispIdAttribute(4)]
            get;
        }

        double Width
        {
            [DispIdAttribute(5)]
            get;
        }

        double Heading
        {
            [DispIdAttribute(7)]
            get;
        }

        double Elevation
        {
            [DispIdAttribute(8)]
            get;
        }

        CNHV2GPSFixStatus GPSFixStatus
        {
            [DispIdAttribute(10)]
            get;
        }

        /// <summary>
        /// Attributes, sections and sub-sections hang off each sample, so reading them for every
        /// sample costs a COM call per sample per collection.
        /// </summary>
        CNHV2AttributeColl AttributeCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(11)]
            get;
        }

        CNHV2WorkStatusType WorkStatus
        {
            [DispIdAttribute(12)]
            get;
        }

        /// <summary>
        /// Unsigned, unlike the dataset ID, so storing it in an int needs a checked or unchecked
        /// conversion.
        /// </summary>
        uint ID
        {
            [DispIdAttribute(13)]
            get;
        }

        /// <summary>
        /// DateTime marshals from a COM DATE, a floating-point day count that carries no time-zone
        /// information, so the resulting value has an unspecified Kind.
        /// </summary>
        DateTime Timestamp
        {
            [DispIdAttribute(14)]
            get;
        }

        CNHV2SampleSectionColl SampleSectionCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(16)]
            get;
        }

        CNHV2SampleSubSectionColl SampleSubSectionCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(17)]
            get;
        }

        /// <summary>
        /// The edge points are separate getters from Latitude and Longitude, so each coordinate
        /// read is its own COM call.
        /// </summary>
        double LeftEdgeLatitude
        {
            [DispIdAttribute(18)]
            get;
        }

        double LeftEdgeLongitude
        {
            [DispIdAttribute(19)]
            get;
        }

        double RightEdgeLatitude
        {
            [DispIdAttribute(20)]
            get;
        }

        double RightEdgeLongitude
        {
            [DispIdAttribute(21)]
            get;
        }
    }

    [Guid("2EC6D450-7911-4EE6-B5F2-C0DDD399C64C")]
    [ComImport()]
    public interface ICNHV2DatasetSampleColl : IEnumerable
    {
        /// <summary>
        /// DispId 0 is DISPID_VALUE, which makes this indexer the default member for late-bound
        /// callers; early-bound C# reaches it through the indexer syntax.
        /// </summary>
        CNHV2DatasetSample this[[In()] int Index]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(0)]
            get;
        }

        int Count
        {
            [DispIdAttribute(1)]
            get;
        }
    }

    [Guid("AF414653-E998-4C12-8F30-D83C997F0E19")]
    [ComImport()]
    public interface ICNHV2Farm
    {
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(1)]
            get;
        }

        string SUID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(2)]
            get;
        }

        CNHV2FieldColl FieldCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(3)]
            get;
        }

        /// <summary>
        /// The farm carries its grower's name and SUID directly, so a farm can be matched to a
        /// grower without walking the grower collection.
        /// </summary>
        string GrowerName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(5)]
            get;
        }

        string GrowerSUID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(6)]
            get;
        }
    }

    [Guid("87EACF16-45E4-479C-8270-8A7F3E7FB97B")]
    [ComImport()]
    public interface ICNHV2Field
    {
        string SUID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(1)]
            get;
        }

        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(2)]
            get;
        }

        CNHV2TaskColl TaskCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(4)]
            get;
        }

        CNHV2Boundary Boundary
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(7)]
            get;
        }

        CNHV2PrescriptionColl PrescriptionCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(9)]
            get;
        }

        CNHV2GuidanceColl GuidanceCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(11)]
            get;
        }

        /// <summary>
        /// UnmanagedType.IUnknown hands back a bare IUnknown. Casting the returned object to a
        /// specific ComImport interface makes the runtime call QueryInterface, which throws
        /// InvalidCastException when the object does not support that interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [DispIdAttribute(13)]
        object GetAdditionalInterface([In()] CNHV2DAdditionalInterface interface_type);
    }

    [Guid("8DD6DC53-9326-464B-8CDD-FBC70C1BC138")]
    [ComImport()]
    public interface ICNHV2FieldNotes
    {
        DateTime ObservationTime
        {
            [DispIdAttribute(3)]
            get;
        }

        CNHV2SkyCondition SkyCondition
        {
            [DispIdAttribute(4)]
            get;
        }

        double WindSpeed
        {
            [DispIdAttribute(5)]
            get;
        }

        CNHV2WindDirection WindDirection
        {
            [DispIdAttribute(6)]
            get;
        }

        double Temperature
        {
            [DispIdAttribute(7)]
            get;
        }

        double Humidity
        {
            [DispIdAttribute(8)]
            get;
        }

        CNHV2SoilTexture SoilTexture
        {
            [DispIdAttribute(9)]
            get;
        }

        CNHV2SoilCondition SoilCondition
        {
            [DispIdAttribute(10)]
            get;
        }

        /// <summary>
        /// Like the other condition getters here, this one returns an enum whose numeric value
        /// comes straight from the card library, so any value outside the declared members still
        /// arrives unchanged.
        /// </summary>
        CNHV2MoistureCondition MoistureCondition
        {
            [DispIdAttribute(11)]
            get;
        }

        CNHV2CropResidue CropResidue
        {
            [DispIdAttribute(12)]
            get;
        }

        string SprayTipSUID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(13)]
            get;
        }

        string SprayTipName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(14)]
            get;
        }

        /// <summary>
        /// Note1 to Note5 are five fixed getters rather than a collection, so reading every note
        /// takes five separate calls, each returning its own BSTR.
        /// </summary>
        string Note1
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(15)]
            get;
        }

        string Note2
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(16)]
            get;
        }

        string Note3
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(17)]
            get;
        }

        string Note4
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(18)]
            get;
        }

        string Note5
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(19)]
            get;
        }
    }

    [Guid("2C8D6618-F0C0-4034-B3E0-53BF2B051AED")]
    [ComImport()]
    public interface ICNHV2Guidance
    {
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(1)]
            get;
        }

        string SUID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(2)]
            get;
        }

        CNHV2SwathType SwathType
        {
            [DispIdAttribute(3)]
            get;
        }

        CNHV2SpatialPointColl SpatialPointCollection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(6)]
            get;
        }

        /// <summary>
        /// Both dates marshal from COM DATE the same way as the sample timestamp, so they too
        /// arrive without a time zone.
        /// </summary>
        DateTime DateCreated
        {
            [DispIdAttribute(7)]
            get;
        }

        DateTime DateModified
        {
            [DispIdAttribute(9)]
            get;
        }

        double SwathWidth
        {
            [DispIdAttribute(12)]
            get;
        }

        int NumberOfHeadlands
        {
            [DispIdAttribute(13)]
            get;
        }

        string SwathGroup
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(14)]
            get;
        }

        int SwathNumber
        {
            [DispIdAttribute(15)]
            get;
        }
    }

    [Guid("C0699792-3252-4929-B47D-5108C9B9DC81")]
    [ComImport()]
    [DefaultMemberAttribute("Item")]
    public interface ICNHV2GuidanceColl : IEnumerable
    {
        /// <summary>
        /// The collection declares only Count, so its guidance items are reached by enumerating it
        /// through IEnumerable.
        /// </summary>
        int Count
        {
            [DispIdAttribute(1)]
            get;
        }
    }

    [Guid("857DFCD5-C671-4E9F-8F51-CDF428ED9BBD")]
    [ComImport()]
    public interface ICNHV2Obstacle
    {
        CNHV2SpatialPolygon SpatialPolygon
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispIdAttribute(1)]
            get;
        }

        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(2)]
            get;
        }

        CNHV2ObstacleType ObstacleType
        {
            [DispIdAttribute(4)]
            get;
        }

        /// <summary>
        /// The type and the sub-type use two different enumerations and are read by separate calls,
        /// so code describing an obstacle reads both.
        /// </summary>
        CNHV2BoundaryObstacleType ObstacleSubType
        {
            [DispIdAttribute(7)]
            get;
        }
    }

    [Guid("784C535B-4E5F-46C5-A4A8-E0F0A9F29315")]
    [ComImport()]
    [DefaultMemberAttribute("Item")]
    public interface ICNHV2ObstacleColl : IEnumerable
    {
        /// <summary>
        /// As with the guidance collection, only Count is declared, so obstacles are read by
        /// enumerating the collection.
        /// </summary>
        int Count
        {
            [DispIdAttribute(1)]
            get;
        }
    }
}
