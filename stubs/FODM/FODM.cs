// Stand-in for the farm-records host's data-model type library (MapShots.COM.FODM): the enums and
// interfaces the plug-in names, with only the members it calls. The host's plain classes that
// implement them are in Host.cs, Summary.cs, Loaders.cs and Rx.cs; the guidance and features
// libraries are in Guidance.cs, units of measure in UOM.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using MapShots.COM.UOM;

namespace MapShots.COM.FODM
{
    #region enums

    [Flags]
    public enum FODM_DataFilters { dfDomains = 1, dfOperators = 16, dfProducts = 32 }

    public enum FODM_ColumnAlignments { calLeft = 0, calRight = 1, calCenter = 2 }

    public enum FODM_ProgressTypes { ptString = 0, ptPercent = 1, ptRasterize = 2, FODM_spTASKS = 3 }

    public enum FODM_PublishFlags { pfDefault = 0 }

    public enum FODM_PublishMasks { pmResources = 1, pmRxs = 2, pmAll = 3 }

    public enum FODM_RxTypes { rxPrescription = 0, VriRate = 0, rxVariety = 1 }

    public enum FODM_CellValueMethods { VALUE_METHOD_AVERAGE = 0 }

    public enum FODM_MappableStates { FODM_MPS_MappingOn = 1, FODM_MappableState_In = 1 }

    public enum FODM_SourceModes
    {
        FODM_OffsetMode_Calculated = 0, FODM_SourceMode_Implicit = 0,
        FODM_OffsetMode_Override = 1, FODM_SourceMode_Explicit = 1,
    }

    public enum FODM_DomainTypes
    {
        dtGrower = 1, dtFarm = 2, dtField = 3,
        dtCropZone = 4, FODM_DMN_CropZone = 4, FODM_DomainType_CropZone = 4,
    }

    public enum FODM_ProductForms
    {
        FODM_PDF_Undefined = 0, FODM_ProductForm_None = 0,
        pfDryGranular = 1, FODM_PDF_Granular = 1, FODM_ProductForm_Solid = 1,
        pfLiquid = 2, FODM_PDF_Liquid = 2, FODM_ProductForm_Liquid = 2,
        pfSeed = 3, FODM_PDF_Unit = 3, FODM_ProductForm_Seed = 3,
        pfGas = 4,
    }

    public enum FODM_ProductTypes
    {
        ptUnspecified = 0, FODM_PTP_Undefined = 0, FODM_ProductType_Unknown = 0,
        ptCarrier = 1, FODM_PTP_Carrier = 1, FODM_ProductType_Carrier = 1,
        ptFertilizer = 2, FODM_PTP_Fertilizer = 2, FODM_ProductType_Nutrient = 2,
        ptFungicide = 3, FODM_PTP_Fungicide = 3, FODM_ProductType_Protect = 3,
        ptHerbicide = 4, FODM_PTP_Herbicide = 4, FODM_ProductType_Control = 4,
        ptInsecticide = 5, FODM_PTP_Insecticide = 5, FODM_ProductType_Insecticide = 5,
        ptSeedPlant = 6, FODM_PTP_Seed = 6, FODM_ProductType_Treat = 6,
        ptMix = 7, FODM_PTP_ProductMix = 7, FODM_ProductType_TankMix = 7,
        ptSeedBulk = 8,
        ptManufacturedProduct = 9,
        ptCustom = 10,
    }

    #endregion

    #region catalogue, reader and publisher

    public interface IfoFODDDescription
    {
        string Key { get; }
        string Name { get; }
        string Description { get; }
        object IsFODD { get; }
        object IsPublisher { get; }
    }

    public interface IfoFODDDescription2 : IfoFODDDescription
    {
    }

    public interface IfoFODDDescriptions : IEnumerable
    {
        int Count { get; }
        string Name { get; }
        string Version { get; }
        IfoFODDDescription this[object vKey] { get; }
        IfoFODD InstantiateFODD(object vKey);
        IfoPublisher InstantiatePublisher(object vKey);
    }

    public interface IfoFODDDescriptions2 : IEnumerable
    {
        IfoFODDDescription2 this[object vKey] { get; }
    }

    public interface IfoFODD
    {
        string Context { get; set; }
        string Name { get; }
        string Version { get; }
        bool LoadDeviceProperties(IfoDeviceLoader loader);
        bool ValidateFolder(IfoDeviceLoader oDeviceLoader, string sFolder, IfoCallBack oCallBack);
        bool ReadFiles(IfoSummaryLoader oSummaryLoader, IfoFiles oFiles, IfoCallBack oCallBack);
        bool ShowAdvanced();
    }

    public interface IfoPublisher
    {
        string Context { get; set; }
        string Name { get; }
        string Version { get; }
        string OutputPath { get; set; }
        IfoCallBack CallBack { get; set; }
        IfoProperties Properties { get; }
        string ResultXML { get; }
        bool Publish(IfoSummary3 oSummary, FODM_PublishMasks eMask = FODM_PublishMasks.pmAll, FODM_PublishFlags eFlags = FODM_PublishFlags.pfDefault);
        bool PublishResources(IfoSummary3 oSummary, FODM_PublishFlags eFlags = FODM_PublishFlags.pfDefault);
        bool PublishRxs(IfoSummary3 oSummary, FODM_PublishFlags eFlags = FODM_PublishFlags.pfDefault);
    }

    public interface IfoCallBack
    {
        void StartProgress(FODM_ProgressTypes eType, double dMin, double dMax);
        /// <summary>Reports progress; false when the user asked to cancel.</summary>
        bool Progress(double dValue);
        void EndProgress();
    }

    /// <summary>Local projection in metres around an origin (lon0, lat0).</summary>
    public interface IfoFactory
    {
        void ProjectLLtoXY(double lon0, double lat0, double lon, double lat, ref double x, ref double y);
        void UnProjectXYtoLL(double lon0, double lat0, double x, double y, ref double lon, ref double lat);
    }

    #endregion

    #region properties and files

    public interface IfoProperty
    {
        string Name { get; }
        string Value { get; set; }
        ICollection<string> Values { get; }
    }

    public interface IfoProperties : IEnumerable<IfoProperty>
    {
        int Count { get; }
        /// <summary>A string is a name (null when missing), an int a 1-based index.</summary>
        IfoProperty this[object vKey] { get; }
        IfoProperty Create(string name, string caption, string value);
    }

    public interface IfoFile
    {
        string Key { get; }
        string Name { get; }
        IfoProperties Properties { get; }
        bool Selected { get; set; }
        object Tag { get; }
    }

    public interface IfoFiles : IEnumerable<IfoFile>
    {
        int Count { get; }
        void Add(IfoFile file);
    }

    public interface IfoDevice
    {
        IfoFiles Files { get; }
    }

    public interface IfoDeviceLoader
    {
        bool OverwriteReportedTotals { get; set; }
        IfoDevice Device { get; }
        void AddDeviceProperty(string name, string caption, string value);
        void AddFilesProperty(string name, string caption, int width, FODM_ColumnAlignments alignment, bool visible);
    }

    #endregion

    #region summary

    public interface IfoCollection<T> : IEnumerable<T>
    {
        int Count { get; }
        /// <summary>By key; null when missing.</summary>
        T this[string key] { get; }
    }

    public interface IfoExtent
    {
        double MinLat { get; }
        double MinLon { get; }
        double MaxLat { get; }
        double MaxLon { get; }
        bool TimeAsUTC { get; set; }
        void AddTime(DateTime time);
        void AddUTC(double secondsSinceEpoch);
        /// <summary>East-west size in metres.</summary>
        ImpsUOMValue Width();
        /// <summary>North-south size in metres.</summary>
        ImpsUOMValue Height();
    }

    public interface IfoDomain
    {
        string Key { get; }
        string Name { get; }
        FODM_DomainTypes DomainType { get; }
        IfoDomain Parent { get; }
        string BoundaryWKT { get; set; }
        IfoProperties Properties { get; }
        /// <summary>Parent first, then its parent; the domain itself first when includeSelf.</summary>
        IEnumerable<IfoDomain> GetAncestors(bool includeSelf);
    }

    public interface IfoCropZone : IfoDomain
    {
        string CropKey { get; set; }
    }

    public interface IfoOperator
    {
        string Key { get; }
        string Name { get; }
    }

    public interface IfoFlagDef
    {
        string Key { get; }
        string Name { get; }
    }

    public interface IfoProducts : IfoCollection<IfoProduct>
    {
    }

    public interface IfoCrop
    {
        string Key { get; }
        string Name { get; }
        IfoProducts Commodities { get; }
    }

    public interface IfoMixElement
    {
        IfoProduct Product { get; }
        ImpsUOMValue Quantity { get; }
    }

    public interface IfoMixElements : IEnumerable<IfoMixElement>
    {
        ImpsUOMValue MixQuantity { get; }
        IfoMixElement Carrier { get; set; }
        IfoMixElement Create(IfoProduct product, ImpsUOMValue quantity);
    }

    public interface IfoProduct
    {
        string Key { get; }
        string Name { get; }
        FODM_ProductTypes ProductType { get; }
        FODM_ProductForms ProductForm { get; }
        string SubType { get; }
        bool IsRestricted { get; set; }
        bool IsCarrier { get; set; }
        string EPARegistration { get; set; }
        ImpsUOM AppUOM { get; }
        IfoProperties Properties { get; }
        IfoMixElements MixElements { get; }
    }

    public interface IfoRxValue
    {
        string Key { get; }
        string Name { get; }
        FODM_RxTypes RxType { get; }
        string ResourceKey { get; }
        MPS_UOM_Units TargetUnit { get; }
        double DefaultValue { get; }
        double MinSetPoint { get; set; }
        double MaxSetPoint { get; set; }
        /// <summary>Value at the owning prescription's current record.</summary>
        double Value { get; set; }
        /// <summary>Variety layers: 1-based, each Value a product key.</summary>
        IfoProperties Indices { get; }
    }

    public interface IfoRxValues : IfoCollection<IfoRxValue>
    {
    }

    /// <summary>A prescription: value columns over records (zone polygons, or grid cells).</summary>
    public interface IfoRx
    {
        string Key { get; }
        string Name { get; }
        string DomainKey { get; }
        string GUID { get; set; }
        string JobKey { get; set; }
        bool Selected { get; set; }
        IfoExtent Extent { get; }
        IfoRxValues Values { get; }
        int RecordCount { get; }
        string GeometryWKT { get; set; }
        IfoRxValue CreateValue(string key, string name, FODM_RxTypes rxType, string resourceKey, int decimals,
            MPS_UOM_Units targetUnit, double defaultValue, double minValue, FODM_CellValueMethods method, bool visible);
        bool Initialize();
        bool MoveFirst();
        bool MoveNext();
        bool AddNew();
        void Edit();
        void Update();
    }

    public interface IfoRxPoly : IfoRx
    {
    }

    public interface IfoRxSurface : IfoRx
    {
        int NumXCells { get; }
        int NumYCells { get; }
        double XCellMeters { get; }
        double YCellMeters { get; }
        int XIdx { get; }
        int YIdx { get; }
        bool IsOutOfField { get; set; }
        void Rasterize2(IfoRx rx, ImpsUOMValue gridSize, IfoCallBack callBack);
    }

    public interface IfoRxs : IfoCollection<IfoRx>
    {
        IfoRxSurface CreateRxSurface(string key, string name, string domainKey, string jobKey, int numXCells, int numYCells,
            double xCellMeters, double yCellMeters, double originLon, double originLat);
        IfoRxPoly CreateRxPoly(string key, string name, string domainKey, string jobKey);
    }

    #endregion

    #region machines

    public interface IfoTotals
    {
        ImpsUOMValue Reported { get; }
    }

    public interface IfoSensor
    {
        string Key { get; }
        string Name { get; }
        double NULLValue();
        void SetNULLValue(double value);
    }

    public interface IfoContainer
    {
        string Key { get; }
    }

    public interface IfoComponent
    {
        string Key { get; }
        string PartID { get; }
        string Name { get; }
        IfoMachine Machine { get; }
        double YOffset { get; }
        double Width { get; }
        double XOffset { get; }
        double ZOffset { get; }
        IfoCollection<IfoComponent> Components { get; }
        IfoCollection<IfoSensor> Sensors { get; }
    }

    public interface IfoMachine
    {
        string Key { get; }
        string Name { get; }
    }

    public interface IfoSensorUse
    {
        string Key { get; }
        IfoSensor Sensor { get; }
        ImpsUOMValue Value { get; }
        IfoProperties Properties { get; }
        void LoadValue(double value);
        IfoTotals ValueTotals();
    }

    public interface IfoMachineUse
    {
        IfoTotals AreaTotals { get; }
        IfoTotals TimeTotals { get; }
    }

    public interface IfoContainerUse
    {
        string Key { get; }
    }

    public interface IfoProductUse
    {
        IfoTotals QuantityTotals { get; }
        IfoTotals AreaTotals { get; }
        IfoTotals RateTotals { get; }
    }

    public interface IfoRegion
    {
        string Key { get; }
        string Name { get; set; }
        string Notes { get; set; }
        IfoTotals AreaTotals { get; }
        IfoExtent Extent { get; }
        IfoProperties UserProperties { get; }
        IfoCollection<IfoSensorUse> SensorUses { get; }
        IfoCollection<IfoContainerUse> ContainerUses { get; }
        IfoCollection<IfoProductUse> ProductUses { get; }
    }

    public interface IfoRegionLoader
    {
        IfoRegion Region { get; }
        void AddOperatorUse(IfoOperator op, ImpsUOMValue duration);
        IfoMachineUse AddMachineUse(IfoMachine machine, IfoMachineUse parent = null, string description = "", bool primary = false);
        IfoProductUse AddProductUse(IfoProduct product);
        IfoProductUse LinkProductToContainer(IfoProductUse productUse, IfoContainerUse containerUse, double share);
        bool AddFCDSite(double lon, double lat, double utc, FODM_MappableStates state, bool engaged, double heading,
            ImpsUOMValue interval, ImpsUOMValue distance, ImpsUOMValue width, ImpsUOMValue elevation);
        void SetFlag(string key, string name);
        void Update();
    }

    #endregion

    #region summary and its loader

    public interface IfoSummary3
    {
        IfoCollection<IfoDomain> Domains { get; }
        IfoCollection<IfoOperator> Operators { get; }
        IfoProducts Products { get; }
        IfoCollection<IfoCrop> Crops { get; }
        IfoRxs Rxs { get; }
        IfoCollection<IfoFlagDef> FlagDefs { get; }
        IfoProperties OtherProperties { get; }
        IfoCollection<IfoMachine> Machines { get; }
        IfoCollection<IfoComponent> Components { get; }
        IfoCollection<IfoSensor> Sensors { get; }
    }

    public interface IfoSummaryLoader
    {
    }

    public interface IfoSummaryLoader3 : IfoSummaryLoader
    {
        IfoSummary3 Summary { get; }
        void UpdateDeviceProperty(string name, string value);
        /// <summary>The domain with this key, made (under parentKey) when new.</summary>
        IfoDomain AddDomain(string key, string name, FODM_DomainTypes type, string parentKey);
        IfoOperator AddOperator(string key, string name, string description);
        IfoCrop AddCrop(string key, string name, string description);
        IfoProduct AddProduct(string key, string name, string description, ImpsUOM appUOM);
        IfoProduct AddProductEx(string key, string name, string description, ImpsUOM appUOM,
            FODM_ProductTypes type, FODM_ProductForms form, ImpsUOMValue mixTotal);
        void AddCommodityToCrop(string cropKey, string commodityKey);
        IfoMachine AddMachine(string key, string name, string description, bool primary);
        /// <summary>parent is an IfoMachine or an IfoComponent.</summary>
        IfoComponent AddComponent(object parent, string partId, string name, string description, ImpsUOM uom,
            double yOffset, double width, double xOffset, double zOffset, FODM_SourceModes yMode, FODM_SourceModes widthMode);
        IfoContainer AddContainer(IfoMachine machine, string partId, string name, string description, ImpsUOMValue capacity);
        IfoSensor AddSensor(IfoComponent component, string partId, string name, string description, string sensorType,
            ImpsUOMValue uom, bool logged, bool visible, IfoSensor master = null, IfoContainer container = null);
        IfoSensor AddSlaveSensor(IfoComponent component, string partId, string name, string description, IfoSensor master, IfoContainer container);
        IfoRegionLoader GetRegion(string key, int instance, IfoDomain domain, string operation);
    }

    #endregion
}
