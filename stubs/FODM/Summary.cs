// Stand-in for the farm-records host's type library (FODM): the summary a publisher is handed and
// a reader fills, with its domains (grower, farm, field, crop zone), operators, products and mixes,
// crops, flag definitions, prescriptions, machines and regions. All plain settable classes, so a
// program can build a summary from its own input.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MapShots.COM.FODM;
using MapShots.COM.UOM;

namespace FODM
{
    public class foDomain : IfoCropZone
    {
        public foDomain(string key, string name, FODM_DomainTypes type, IfoDomain parent)
        {
            Key = key;
            Name = name;
            DomainType = type;
            Parent = parent;
        }

        public string Key { get; }
        public string Name { get; set; }
        public FODM_DomainTypes DomainType { get; }
        public IfoDomain Parent { get; }
        public string BoundaryWKT { get; set; } = "";
        public string CropKey { get; set; }
        public IfoProperties Properties { get; } = new foProperties();

        public IEnumerable<IfoDomain> GetAncestors(bool includeSelf)
        {
            for (IfoDomain d = includeSelf ? this : Parent; d != null; d = d.Parent)
                yield return d;
        }
    }

    public class foOperator : IfoOperator
    {
        public string Key { get; set; }
        public string Name { get; set; }
    }

    public class foFlagDef : IfoFlagDef
    {
        public string Key { get; set; }
        public string Name { get; set; }
    }

    public class foProducts : foCollection<IfoProduct>, IfoProducts
    {
        public foProducts() : base(p => p.Key) { }
    }

    public class foCrop : IfoCrop
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public IfoProducts Commodities { get; } = new foProducts();
    }

    public class foMixElement : IfoMixElement
    {
        public IfoProduct Product { get; set; }
        public ImpsUOMValue Quantity { get; set; }
    }

    public class foMixElements : IfoMixElements
    {
        readonly List<IfoMixElement> _items = new List<IfoMixElement>();

        /// <summary>The mix's total; the sum of the elements when none was given.</summary>
        public ImpsUOMValue MixQuantity
        {
            get
            {
                if (_mixQuantity != null || _items.Count == 0)
                    return _mixQuantity;
                MPS_UOM_Units unit = _items[0].Quantity.Unit;
                return new mpsUOMValue(unit, _items.Sum(e => e.Quantity.Convert(unit)));
            }
            set { _mixQuantity = value; }
        }
        ImpsUOMValue _mixQuantity;

        public IfoMixElement Carrier { get; set; }

        public IfoMixElement Create(IfoProduct product, ImpsUOMValue quantity)
        {
            var element = new foMixElement { Product = product, Quantity = quantity };
            _items.Add(element);
            return element;
        }

        public IEnumerator<IfoMixElement> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class foProduct : IfoProduct
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public FODM_ProductTypes ProductType { get; set; }
        public FODM_ProductForms ProductForm { get; set; }
        /// <summary>For seed, the key of its crop.</summary>
        public string SubType { get; set; } = "";
        public bool IsRestricted { get; set; }
        public bool IsCarrier { get; set; }
        public string EPARegistration { get; set; }
        /// <summary>Application unit, e.g. gallons per acre.</summary>
        public ImpsUOM AppUOM { get; set; }
        public IfoProperties Properties { get; } = new foProperties();
        public IfoMixElements MixElements { get; } = new foMixElements();
    }

    public class foSummary : IfoSummary3
    {
        public IfoCollection<IfoDomain> Domains { get; } = new foCollection<IfoDomain>(o => o.Key);
        public IfoCollection<IfoOperator> Operators { get; } = new foCollection<IfoOperator>(o => o.Key);
        public IfoProducts Products { get; } = new foProducts();
        public IfoCollection<IfoCrop> Crops { get; } = new foCollection<IfoCrop>(o => o.Key);
        public IfoRxs Rxs { get; } = new foRxs();
        public IfoCollection<IfoFlagDef> FlagDefs { get; } = new foCollection<IfoFlagDef>(o => o.Key);
        /// <summary>Markers and Tags: XML text, &lt;Markers&gt;&lt;Marker Name="" IsLatched="0|1"/&gt; and &lt;Tags&gt;&lt;Tag Key="" Name=""/&gt;.</summary>
        public IfoProperties OtherProperties { get; } = new foProperties();
        public IfoCollection<IfoMachine> Machines { get; } = new foCollection<IfoMachine>(o => o.Key);
        public IfoCollection<IfoComponent> Components { get; } = new foCollection<IfoComponent>(o => o.Key);
        public IfoCollection<IfoSensor> Sensors { get; } = new foCollection<IfoSensor>(o => o.Key);
        public foCollection<IfoContainer> Containers { get; } = new foCollection<IfoContainer>(o => o.Key);
        public foCollection<foRegion> Regions { get; } = new foCollection<foRegion>(o => o.Key);

        /// <summary>Adds a domain under the domain parentKey names (none when null or unknown).</summary>
        public foDomain AddDomain(string key, string name, FODM_DomainTypes type, string parentKey)
        {
            var domain = new foDomain(key, name, type, Domains[parentKey]);
            ((foCollection<IfoDomain>)Domains).Add(domain);
            return domain;
        }

        public T Add<T>(T item) where T : class
        {
            switch (item)
            {
                case IfoOperator o: ((foCollection<IfoOperator>)Operators).Add(o); break;
                case IfoProduct p: ((foProducts)Products).Add(p); break;
                case IfoCrop c: ((foCollection<IfoCrop>)Crops).Add(c); break;
                case IfoRx r: ((foRxs)Rxs).Add(r); break;
                case IfoFlagDef f: ((foCollection<IfoFlagDef>)FlagDefs).Add(f); break;
            }
            return item;
        }
    }
}
