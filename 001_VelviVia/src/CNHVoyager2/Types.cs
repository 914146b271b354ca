/*
 * Declares the enumerations passed to and from the card library: attribute kinds recorded in
 * datasets, dataset and operation kinds, GPS fix status, field condition codes, boundary and
 * obstacle classes, polygon roles and extra interface identifiers. Each enum has its own fixed
 * GUID attribute and explicit integer values, so a value crossing the interop boundary keeps the
 * same number on both sides. All ten enums use 65535 for their Undefined member, well apart from
 * the small codes their other members use.
 */
using System;
using System.Runtime.InteropServices;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace CNHVoyager2
{
    /// <summary>
    /// These enums are the card library's types. The GUID and numeric values must match that
    /// library exactly, or interop values are misread.
    /// </summary>
    [Guid("6E97A797-BF9A-4B22-9E28-FA7EEE9F3B28")]
    public enum CNHV2AttributeType
    {
        /// <summary>
        /// Attribute codes start at 1, not 0, so a zero-initialised field of this type matches no
        /// named attribute.
        /// </summary>
        CNHV2AttributeTypeSampleCropFlow = 1,
        CNHV2AttributeTypeMoisture = 2,
        CNHV2AttributeTypeFuelUsed = 3,
        CNHV2AttributeTypeFuelEconomy = 4,
        CNHV2AttributeTypeEnginePower = 5,
        CNHV2AttributeTypeEngineLoad = 6,
        CNHV2AttributeTypePTOLoad = 7,
        CNHV2AttributeTypeTransmissionLoad = 8,
        CNHV2AttributeTypeSlip = 9,
        CNHV2AttributeTypeWorkStatus = 10,
        CNHV2AttributeTypeProtein = 11,
        CNHV2AttributeTypeOil = 12,
        CNHV2AttributeTypeApplicationRate = 13,
        CNHV2AttributeTypeTargetRate = 14,
        CNHV2AttributeTypeMarkerSUID = 15,
        CNHV2AttributeTypeMarkerName = 16,
        CNHV2AttributeTypeCottonMass = 17,
        CNHV2AttributeTypeCoolantTemperature = 18,
        CNHV2AttributeTypeEngineOilPressure = 19,
        CNHV2AttributeTypeEngineRPMs = 20,
        CNHV2AttributeTypeHydraulicOilTemperature = 21,
        CNHV2AttributeTypeBatteryVoltage = 22,
        CNHV2AttributeTypeConveyorRPMs = 23,
        CNHV2AttributeTypeBaseCutterPressure = 24,
        CNHV2AttributeTypeFanSpeedRPMs = 25,
        /// <summary>
        /// These condition members, like the filter-status ones after them, are plain sequential
        /// codes rather than bit flags; the enum has no [Flags] attribute, so values must not be
        /// combined with |.
        /// </summary>
        CNHV2AttributeTypeCoolantTemperatureOOR = 26,
        CNHV2AttributeTypeCoolantLevelLow = 27,
        CNHV2AttributeTypeEngineOilPressureOOR = 28,
        CNHV2AttributeTypeEngineOilLevelLow = 29,
        CNHV2AttributeTypeHydraulicOilTemperatureOOR = 30,
        CNHV2AttributeTypeHydraulicOilLevelLow = 31,
        CNHV2AttributeTypeFuelFilterStatusOK = 32,
        CNHV2AttributeTypeOilFilterStatusOK = 33,
        CNHV2AttributeTypeAirFilterStatusOK = 34,
        CNHV2AttributeTypeSoftwareEmergencyStopCode = 35,
        CNHV2AttributeTypeUnloadAugerStatus = 36,
        CNHV2AttributeTypeConcaveSetting = 37,
        CNHV2AttributeTypeSieve1Setting = 38,
        CNHV2AttributeTypeSieve2Setting = 39,
        CNHV2AttributeTypeElevatorStatus = 40,
        CNHV2AttributeTypeIdleReason = 41,
        CNHV2AttributeTypeIdleReasonText = 42,
        CNHV2AttributeTypeDuration = 43,
        CNHV2AttributeTypeCapacity = 44,
        CNHV2AttributeTypeTransportSUID = 45,
        CNHV2AttributeTypeTransportName = 46,
        CNHV2AttributeTypeTransportEventType = 47,
        CNHV2AttributeTypeStarch = 48,
        /// <summary>
        /// Codes 49 through 51 are not assigned. A raw value in that range cast to this enum has no
        /// named member, and Enum.IsDefined reports false for it.
        /// </summary>
        CNHV2AttributeTypePowerSetting = 52,
        CNHV2AttributeTypeBaseCutterMode = 53,
        CNHV2AttributeTypeSingulationPercentage = 54,
        CNHV2AttributeTypeSkipsPercentage = 55,
        CNHV2AttributeTypeMultiplesPercentage = 56,
        CNHV2AttributeTypeCoefficientOfVariation = 57,
        CNHV2AttributeTypeDownForceMargin = 58,
        CNHV2AttributeTypeDownForce = 59,
        CNHV2AttributeTypeGroundContactPercentage = 60,
        CNHV2AttributeTypeRowUnitRidePercentage = 61,
        CNHV2AttributeTypeChopperHydrPress = 62,
        /// <summary>
        /// 65535 lies far outside the 1–62 range of the other codes, so any range check on
        /// attribute codes has to treat it separately.
        /// </summary>
        CNHV2AttributeTypeUndefined = 65535,
    }

    /// <summary>
    /// Unlike the attribute codes, these begin at 0 with Other, so a zero-initialised value reads
    /// as Other rather than Undefined. Unknown (10) and Undefined (65535) are separate members.
    /// </summary>
    [Guid("153A933B-62E9-41BE-AC05-6E18A4EAD971")]
    public enum CNHV2BoundaryObstacleType
    {
        CNHV2BoundaryObstacleTypeOther = 0,
        CNHV2BoundaryObstacleTypeFence = 1,
        CNHV2BoundaryObstacleTypeGrassWaterway = 2,
        CNHV2BoundaryObstacleTypeTerrace = 3,
        CNHV2BoundaryObstacleTypePond = 4,
        CNHV2BoundaryObstacleTypeRoad = 5,
        CNHV2BoundaryObstacleTypeRiverStream = 6,
        CNHV2BoundaryObstacleTypeSlough = 7,
        CNHV2BoundaryObstacleTypeDitch = 8,
        CNHV2BoundaryObstacleTypeTileInlet = 9,
        CNHV2BoundaryObstacleTypeUnknown = 10,
        CNHV2BoundaryObstacleTypeUndefined = 65535,
    }

    /// <summary>
    /// default(CNHV2CropResidue) is 0, which is High, so an unset field silently reads as High
    /// residue rather than Unknown or Undefined.
    /// </summary>
    [Guid("61BCFA5B-1E41-467E-B0E1-043EE5302035")]
    public enum CNHV2CropResidue
    {
        CNHV2CropResidueHigh = 0,
        CNHV2CropResidueMedium = 1,
        CNHV2CropResidueLow = 2,
        CNHV2CropResidueNone = 3,
        CNHV2CropResidueUnknown = 4,
        CNHV2CropResidueUndefined = 65535,
    }

    /// <summary>
    /// Codes 0–5 are consecutive, and each setup member directly follows its base member (Obstacle
    /// then SetupObstacle, Marks then SetupMarks).
    /// </summary>
    [Guid("06E87B04-EB3B-47E5-A03A-677D356799FE")]
    public enum CNHV2DAdditionalInterface
    {
        CNHV2AdditionalInterfaceObstacle = 0,
        CNHV2AdditionalInterfaceSetupObstacle = 1,
        CNHV2AdditionalInterfaceMarks = 2,
        CNHV2AdditionalInterfaceSetupMarks = 3,
        CNHV2AdditionalInterfaceFieldNotes = 4,
        CNHV2AdditionalInterfaceErrors = 5,
        CNHV2AdditionalInterfaceUndefined = 65535,
    }

    /// <summary>
    /// Codes 5 through 8 are skipped between MarkerLog (4) and VehiclePerformance (9), and 0
    /// matches no member, so a zero-initialised dataset type is not a valid kind.
    /// </summary>
    [Guid("ABC49B9B-25D8-41F0-B370-AA7F72B613E7")]
    public enum CNHV2DatasetType
    {
        CNHV2DatasetTypeGrainHarvest = 1,
        CNHV2DatasetTypeCotton = 2,
        CNHV2DatasetTypeAppRate = 3,
        CNHV2DatasetTypeMarkerLog = 4,
        CNHV2DatasetTypeVehiclePerformance = 9,
        CNHV2DatasetTypeSiteV = 10,
        CNHV2DatasetTypeExtendedVehiclePerformance = 11,
        CNHV2DatasetTypeIdleEventLog = 12,
        CNHV2DatasetTypeTransportEventLog = 13,
        CNHV2DatasetTypeForage = 14,
        CNHV2DatasetTypeCane = 15,
        CNHV2DatasetTypeUndefined = 65535,
    }

    /// <summary>
    /// These codes are identifiers only. Nothing in the enum makes a higher number mean a better
    /// fix, so compare them with == rather than with &lt; or &gt;.
    /// </summary>
    [Guid("0DF1EB0E-B33B-4ECC-B0D8-C864E32D155A")]
    public enum CNHV2GPSFixStatus
    {
        CNHV2GPSFixStatusNoFix = 0,
        CNHV2GPSFixStatusGPSFix = 1,
        CNHV2GPSFixStatusDiffFix = 2,
        CNHV2GPSFixStatusHPConv = 3,
        CNHV2GPSFixStatusRtkFix = 4,
        CNHV2GPSFixStatusRtkFloatHPUnconv = 5,
        CNHV2GPSFixStatusUndefined = 65535,
    }

    /// <summary>
    /// Codes 0–4 run in order from VeryWet to VeryDry, and Unknown (5) sits after that scale. A
    /// zero-initialised value reads as VeryWet.
    /// </summary>
    [Guid("1871F7AB-B886-403A-96D2-F539EBA8467A")]
    public enum CNHV2MoistureCondition
    {
        CNHV2MoistureConditionVeryWet = 0,
        CNHV2MoistureConditionWet = 1,
        CNHV2MoistureConditionOptimal = 2,
        CNHV2MoistureConditionDry = 3,
        CNHV2MoistureConditionVeryDry = 4,
        CNHV2MoistureConditionUnknown = 5,
        CNHV2MoistureConditionUndefined = 65535,
    }

    /// <summary>
    /// A zero-initialised value reads as Warning, not Undefined.
    /// </summary>
    [Guid("4A8BCF8D-6E38-4EF9-8FAC-C4770E67C625")]
    public enum CNHV2ObstacleType
    {
        CNHV2ObstacleTypeWarning = 0,
        CNHV2ObstacleTypeObstacle = 1,
        CNHV2ObstacleTypePossible = 2,
        CNHV2ObstacleTypeNotPossible = 3,
        CNHV2ObstacleTypeUndefined = 65535,
    }

    /// <summary>
    /// Codes 0–27 are contiguous with Other at 0, so default(CNHV2OperationType) is Other.
    /// </summary>
    [Guid("BB2AB3BA-86D0-48FC-B3AC-6639E63573E4")]
    public enum CNHV2OperationType
    {
        CNHV2OperationTypeOther = 0,
        CNHV2OperationTypeSiteVerify = 1,
        CNHV2OperationTypePlant = 2,
        CNHV2OperationTypeSeed = 3,
        CNHV2OperationTypeDrill = 4,
        CNHV2OperationTypeSpray = 5,
        CNHV2OperationTypeSpread = 6,
        CNHV2OperationTypeFertilizeDry = 7,
        CNHV2OperationTypeFertilizeLiquid = 8,
        CNHV2OperationTypeGrainHarvest = 9,
        CNHV2OperationTypeCottonHarvest = 10,
        CNHV2OperationTypeTillage = 11,
        CNHV2OperationTypeChop = 12,
        CNHV2OperationTypeMow = 13,
        CNHV2OperationTypeSwath = 14,
        CNHV2OperationTypeCondition = 15,
        CNHV2OperationTypeBale = 16,
        CNHV2OperationTypeHaul = 17,
        CNHV2OperationTypeRoading = 18,
        CNHV2OperationTypeSoilSample = 19,
        CNHV2OperationTypeCaneHarvest = 20,
        CNHV2OperationTypeForageHarvest = 21,
        CNHV2OperationTypeGrapeHarvest = 22,
        CNHV2OperationTypePrePruning = 23,
        CNHV2OperationTypePruning = 24,
        CNHV2OperationTypeDebudding = 25,
        CNHV2OperationTypeTrimming = 26,
        CNHV2OperationTypeLeafRemoving = 27,
        CNHV2OperationTypeUndefined = 65535,
    }

    /// <summary>
    /// A zero-initialised value reads as PolygonOuter. The four real codes are contiguous from 0 to
    /// 3.
    /// </summary>
    [Guid("C78FAFAF-9DB8-47CB-A05C-86B33644D24B")]
    public enum CNHV2PolygonType
    {
        CNHV2PolygonTypePolygonOuter = 0,
        CNHV2PolygonTypePolygonInner = 1,
        CNHV2PolygonTypePolyline = 2,
        CNHV2PolygonTypeObstaclePolyline = 3,
        CNHV2PolygonTypeUndefined = 65535,
    }
}
