// Stand-in for the farm-records host's type library (FODM): the loaders a reader is handed. The
// device loader keeps the device properties, the file-list columns and the files a folder holds;
// the summary loader adds what the reader gives it to a foSummary (domains, products, crops,
// operators, machines with components, containers and sensors, prescriptions, regions), and each
// region loader keeps the region's operator, machine, product and container uses, sensor uses with
// their values and totals, and its sites with flags, so a program can print all of it afterwards.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MapShots.COM.FODM;
using MapShots.COM.UOM;

namespace FODM
{
    #region device loader and files

    public class foFiles : IfoFiles
    {
        readonly List<IfoFile> _items = new List<IfoFile>();
        public int Count => _items.Count;
        public void Add(IfoFile file) => _items.Add(file);
        public IEnumerator<IfoFile> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class foDevice : IfoDevice
    {
        public IfoFiles Files { get; } = new foFiles();
    }

    public class foColumn
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public FODM_ColumnAlignments Alignment { get; set; }
        public bool Visible { get; set; }
    }

    public class foDeviceLoader : IfoDeviceLoader
    {
        public bool OverwriteReportedTotals { get; set; }
        public IfoDevice Device { get; } = new foDevice();
        /// <summary>Device properties by name, with caption and value.</summary>
        public IfoProperties DeviceProperties { get; } = new foProperties();
        /// <summary>The file list's columns; each file's Properties holds a value per column name.</summary>
        public List<foColumn> FilesProperties { get; } = new List<foColumn>();

        public void AddDeviceProperty(string name, string caption, string value)
        {
            DeviceProperties.Create(name, caption, value);
        }

        public void AddFilesProperty(string name, string caption, int width, FODM_ColumnAlignments alignment, bool visible)
        {
            FilesProperties.Add(new foColumn { Name = name, Caption = caption, Width = width, Alignment = alignment, Visible = visible });
        }
    }

    #endregion

    #region machines

    public class foMachine : IfoMachine
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public bool Primary { get; set; }
        public foCollection<IfoComponent> Components { get; } = new foCollection<IfoComponent>(o => o.Key);
        public foCollection<IfoContainer> Containers { get; } = new foCollection<IfoContainer>(o => o.Key);

        /// <summary>Sensors on every component, depth first.</summary>
        public IEnumerable<IfoSensor> AllSensors()
        {
            var stack = new Stack<IfoComponent>(Components.Reverse());
            while (stack.Count > 0)
            {
                IfoComponent component = stack.Pop();
                foreach (IfoSensor sensor in component.Sensors)
                    yield return sensor;
                foreach (IfoComponent child in component.Components.Reverse())
                    stack.Push(child);
            }
        }
    }

    public class foComponent : IfoComponent
    {
        public string Key { get; set; }
        public string PartID { get; set; }
        public string Name { get; set; }
        public IfoMachine Machine { get; set; }
        public ImpsUOM UOM { get; set; }
        public double YOffset { get; set; }
        public double Width { get; set; }
        public double XOffset { get; set; }
        public double ZOffset { get; set; }
        public FODM_SourceModes YMode { get; set; }
        public FODM_SourceModes WidthMode { get; set; }
        public IfoCollection<IfoComponent> Components { get; } = new foCollection<IfoComponent>(o => o.Key);
        public IfoCollection<IfoSensor> Sensors { get; } = new foCollection<IfoSensor>(o => o.Key);
    }

    public class foContainer : IfoContainer
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public ImpsUOMValue Capacity { get; set; }
    }

    public class foSensor : IfoSensor
    {
        double _null = int.MinValue;

        public string Key { get; set; }
        public string Name { get; set; }
        public string SensorType { get; set; }
        /// <summary>Unit of the sensor's values.</summary>
        public ImpsUOMValue UOM { get; set; }
        public IfoSensor Master { get; set; }
        public IfoContainer Container { get; set; }

        /// <summary>The value that means "no reading"; int.MinValue unless set.</summary>
        public double NULLValue() => _null;
        public void SetNULLValue(double value) => _null = value;
    }

    #endregion

    #region region and its uses

    public class foSensorUse : IfoSensorUse
    {
        public foSensorUse(IfoSensor sensor)
        {
            Sensor = sensor;
            Value = new mpsUOMValue(((foSensor)sensor).UOM?.Unit ?? MPS_UOM_Units.U_NONE, sensor.NULLValue());
        }

        public string Key => Sensor.Key;
        public IfoSensor Sensor { get; }
        public ImpsUOMValue Value { get; }
        public IfoProperties Properties { get; } = new foProperties();
        public foTotals Totals { get; } = new foTotals();
        /// <summary>Non-NULL values recorded at the region loader's Update.</summary>
        public int Count { get; internal set; }
        public double Sum { get; internal set; }
        public double Average => Count == 0 ? double.NaN : Sum / Count;

        public void LoadValue(double value) => Value.Value = value;
        public IfoTotals ValueTotals() => Totals;
    }

    public class foContainerUse : IfoContainerUse
    {
        public IfoContainer Container { get; set; }
        public string Key => Container.Key;
    }

    public class foProductUse : IfoProductUse
    {
        /// <summary>Quantities are in the numerator of the product's application unit unless loaded otherwise;
        /// products applied in thousands (seed) count single units.</summary>
        public foProductUse(IfoProduct product)
        {
            Product = product;
            QuantityTotals.Reported.Unit = product.AppUOM?.Numerator is MPS_UOM_Units n && n != MPS_UOM_Units.U_THOUSAND ? n : MPS_UOM_Units.U_NONE;
        }

        public IfoProduct Product { get; }
        /// <summary>Set on the link LinkProductToContainer makes.</summary>
        public IfoContainerUse ContainerUse { get; set; }
        public double Share { get; set; } = 1;
        public string Key => Product.Key + (ContainerUse == null ? "" : "@" + ContainerUse.Key);
        public IfoTotals QuantityTotals { get; } = new foTotals();
        public IfoTotals AreaTotals { get; } = new foTotals();
        public IfoTotals RateTotals { get; } = new foTotals();
    }

    public class foMachineUse : IfoMachineUse
    {
        public IfoMachine Machine { get; set; }
        public IfoMachineUse Parent { get; set; }
        public IfoTotals AreaTotals { get; } = new foTotals();
        public IfoTotals TimeTotals { get; } = new foTotals();
    }

    public class foOperatorUse
    {
        public IfoOperator Operator { get; set; }
        public ImpsUOMValue Duration { get; set; }
    }

    /// <summary>One logged position, with the sensor values and flags loaded for it.</summary>
    public class foSite
    {
        public double Lon, Lat, UTC, Heading;
        public bool Engaged;
        public FODM_MappableStates State;
        /// <summary>In seconds and metres.</summary>
        public double Interval, Distance, Width, Elevation;
        public Dictionary<string, double> Values { get; } = new Dictionary<string, double>();
        public Dictionary<string, string> Flags { get; } = new Dictionary<string, string>();
    }

    public class foRegion : IfoRegion
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public string Operation { get; set; }
        public int Instance { get; set; }
        public IfoDomain Domain { get; set; }
        /// <summary>The loader's device properties when the region was opened.</summary>
        public Dictionary<string, string> DeviceProperties { get; set; }
        public IfoTotals AreaTotals { get; } = new foTotals();
        public foExtent Extent { get; } = new foExtent();
        IfoExtent IfoRegion.Extent => Extent;
        public IfoProperties UserProperties { get; } = new foProperties();
        public IfoCollection<IfoSensorUse> SensorUses { get; } = new foCollection<IfoSensorUse>(o => o.Key);
        public IfoCollection<IfoContainerUse> ContainerUses { get; } = new foCollection<IfoContainerUse>(o => o.Key);
        public IfoCollection<IfoProductUse> ProductUses { get; } = new foCollection<IfoProductUse>(o => ((foProductUse)o).Product.Key);
        public List<foProductUse> ContainerLinks { get; } = new List<foProductUse>();
        public List<foMachineUse> MachineUses { get; } = new List<foMachineUse>();
        public List<foOperatorUse> OperatorUses { get; } = new List<foOperatorUse>();
        public List<foSite> Sites { get; } = new List<foSite>();
    }

    public class foRegionLoader : IfoRegionLoader
    {
        readonly foSummary _summary;
        foSite _site;

        public foRegionLoader(foSummary summary, foRegion region)
        {
            _summary = summary;
            Region = region;
        }

        public foRegion Region { get; }
        IfoRegion IfoRegionLoader.Region => Region;

        public void AddOperatorUse(IfoOperator op, ImpsUOMValue duration)
        {
            Region.OperatorUses.Add(new foOperatorUse { Operator = op, Duration = duration });
        }

        /// <summary>Also opens a use for each of the machine's sensors and containers.</summary>
        public IfoMachineUse AddMachineUse(IfoMachine machine, IfoMachineUse parent = null, string description = "", bool primary = false)
        {
            var use = new foMachineUse { Machine = machine, Parent = parent };
            Region.MachineUses.Add(use);
            var m = (foMachine)machine;
            foreach (IfoSensor sensor in m.AllSensors().Where(s => Region.SensorUses[s.Key] == null))
                ((foCollection<IfoSensorUse>)Region.SensorUses).Add(new foSensorUse(sensor));
            foreach (IfoContainer container in m.Containers.Where(c => Region.ContainerUses[c.Key] == null))
                ((foCollection<IfoContainerUse>)Region.ContainerUses).Add(new foContainerUse { Container = container });
            return use;
        }

        public IfoProductUse AddProductUse(IfoProduct product)
        {
            return Region.ProductUses[product.Key]
                ?? ((foCollection<IfoProductUse>)Region.ProductUses).Add(new foProductUse(product));
        }

        public IfoProductUse LinkProductToContainer(IfoProductUse productUse, IfoContainerUse containerUse, double share)
        {
            var link = new foProductUse(((foProductUse)productUse).Product) { ContainerUse = containerUse, Share = share };
            Region.ContainerLinks.Add(link);
            return link;
        }

        /// <summary>Opens a site; false (and no site) when the position is not a number.</summary>
        public bool AddFCDSite(double lon, double lat, double utc, FODM_MappableStates state, bool engaged, double heading,
            ImpsUOMValue interval, ImpsUOMValue distance, ImpsUOMValue width, ImpsUOMValue elevation)
        {
            if (double.IsNaN(lon) || double.IsNaN(lat))
                return false;
            _site = new foSite
            {
                Lon = lon, Lat = lat, UTC = utc, State = state, Engaged = engaged, Heading = heading,
                Interval = interval.Convert(MPS_UOM_Units.U_SECONDS),
                Distance = distance.Convert(MPS_UOM_Units.muLen_Meters),
                Width = width.Convert(MPS_UOM_Units.muLen_Meters),
                Elevation = elevation.Convert(MPS_UOM_Units.muLen_Meters),
            };
            return true;
        }

        /// <summary>Flags the open site; an unknown key also becomes a flag definition of the summary.</summary>
        public void SetFlag(string key, string name)
        {
            _site.Flags[key] = name;
            if (_summary.FlagDefs[key] == null)
                _summary.Add(new foFlagDef { Key = key, Name = name });
        }

        /// <summary>Stores the open site with the sensor values loaded for it.</summary>
        public void Update()
        {
            foreach (foSensorUse use in Region.SensorUses)
            {
                if (use.Value.Value == use.Sensor.NULLValue())
                    continue;
                _site.Values[use.Key] = use.Value.Value;
                use.Count++;
                use.Sum += use.Value.Value;
            }
            if (_site.Lon != 0 || _site.Lat != 0)
                Region.Extent.AddPoint(_site.Lon, _site.Lat);
            Region.Sites.Add(_site);
            _site = null;
        }
    }

    #endregion

    /// <summary>Adds what a reader loads to Summary; DeviceProperties holds the last UpdateDeviceProperty values.</summary>
    public class foSummaryLoader : IfoSummaryLoader3
    {
        public foSummary Summary { get; } = new foSummary();
        IfoSummary3 IfoSummaryLoader3.Summary => Summary;
        public Dictionary<string, string> DeviceProperties { get; } = new Dictionary<string, string>();

        public void UpdateDeviceProperty(string name, string value)
        {
            DeviceProperties[name] = value;
        }

        public IfoDomain AddDomain(string key, string name, FODM_DomainTypes type, string parentKey)
        {
            return Summary.Domains[key] ?? Summary.AddDomain(key, name, type, parentKey);
        }

        public IfoOperator AddOperator(string key, string name, string description)
        {
            return Summary.Add(new foOperator { Key = key, Name = name });
        }

        public IfoCrop AddCrop(string key, string name, string description)
        {
            return Summary.Add(new foCrop { Key = key, Name = name });
        }

        public IfoProduct AddProduct(string key, string name, string description, ImpsUOM appUOM)
        {
            return Summary.Add(new foProduct { Key = key, Name = name, AppUOM = appUOM });
        }

        public IfoProduct AddProductEx(string key, string name, string description, ImpsUOM appUOM,
            FODM_ProductTypes type, FODM_ProductForms form, ImpsUOMValue mixTotal)
        {
            var product = new foProduct { Key = key, Name = name, AppUOM = appUOM, ProductType = type, ProductForm = form };
            ((foMixElements)product.MixElements).MixQuantity = mixTotal;
            return Summary.Add(product);
        }

        public void AddCommodityToCrop(string cropKey, string commodityKey)
        {
            var commodities = (foProducts)Summary.Crops[cropKey].Commodities;
            if (commodities[commodityKey] == null)
                commodities.Add(Summary.Products[commodityKey]);
        }

        public IfoMachine AddMachine(string key, string name, string description, bool primary)
        {
            return ((foCollection<IfoMachine>)Summary.Machines).Add(new foMachine { Key = key, Name = name, Primary = primary });
        }

        /// <summary>Keys are the machine key followed by partId, for components, containers and sensors alike.</summary>
        public IfoComponent AddComponent(object parent, string partId, string name, string description, ImpsUOM uom,
            double yOffset, double width, double xOffset, double zOffset, FODM_SourceModes yMode, FODM_SourceModes widthMode)
        {
            IfoMachine machine = parent as IfoMachine ?? ((IfoComponent)parent).Machine;
            var component = new foComponent
            {
                Key = machine.Key + partId, PartID = partId, Name = name, Machine = machine, UOM = uom,
                YOffset = yOffset, Width = width, XOffset = xOffset, ZOffset = zOffset, YMode = yMode, WidthMode = widthMode,
            };
            if (parent is foMachine m)
                m.Components.Add(component);
            else
                ((foCollection<IfoComponent>)((IfoComponent)parent).Components).Add(component);
            return ((foCollection<IfoComponent>)Summary.Components).Add(component);
        }

        public IfoContainer AddContainer(IfoMachine machine, string partId, string name, string description, ImpsUOMValue capacity)
        {
            var container = new foContainer { Key = machine.Key + partId, Name = name, Capacity = new mpsUOMValue(capacity.Unit, capacity.Value) };
            ((foMachine)machine).Containers.Add(container);
            return Summary.Containers.Add(container);
        }

        public IfoSensor AddSensor(IfoComponent component, string partId, string name, string description, string sensorType,
            ImpsUOMValue uom, bool logged, bool visible, IfoSensor master = null, IfoContainer container = null)
        {
            var sensor = new foSensor
            {
                Key = component.Machine.Key + partId, Name = name, SensorType = sensorType,
                UOM = uom ?? ((foSensor)master)?.UOM, Master = master, Container = container,
            };
            ((foCollection<IfoSensor>)component.Sensors).Add(sensor);
            return ((foCollection<IfoSensor>)Summary.Sensors).Add(sensor);
        }

        public IfoSensor AddSlaveSensor(IfoComponent component, string partId, string name, string description, IfoSensor master, IfoContainer container)
        {
            return AddSensor(component, partId, name, description, ((foSensor)master).SensorType, ((foSensor)master).UOM, false, true, master, container);
        }

        /// <summary>Opens the region with this key (a new one when unknown) under the domain.</summary>
        public IfoRegionLoader GetRegion(string key, int instance, IfoDomain domain, string operation)
        {
            foRegion region = Summary.Regions[key] ?? Summary.Regions.Add(new foRegion { Key = key });
            region.Instance = instance;
            region.Domain = domain;
            region.Operation = operation;
            region.DeviceProperties = new Dictionary<string, string>(DeviceProperties);
            return new foRegionLoader(Summary, region);
        }
    }
}
