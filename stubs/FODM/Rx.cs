// Stand-in for the farm-records host's type library (FODM): prescriptions. A prescription holds
// value columns (rates, or variety indices) over records: zone polygons (foRxPoly) or grid cells
// (foRxSurface, which can also rasterize another prescription's zones at a grid size). Records are
// walked like a cursor: MoveFirst/MoveNext; Edit then Update changes the current record, and after
// AddNew each Edit..Update appends a new one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using MapShots.COM.FODM;
using MapShots.COM.UOM;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace FODM
{
    public class foRxRecord
    {
        public string GeometryWKT { get; set; }
        public int XIdx { get; set; }
        public int YIdx { get; set; }
        public bool IsOutOfField { get; set; }
        /// <summary>Column key to value.</summary>
        public Dictionary<string, double> Values { get; } = new Dictionary<string, double>();
    }

    public class foRxValue : IfoRxValue
    {
        readonly foRx _rx;

        public foRxValue(foRx rx, string key)
        {
            _rx = rx;
            Key = key;
        }

        public string Key { get; }
        public string Name { get; set; }
        public FODM_RxTypes RxType { get; set; }
        public string ResourceKey { get; set; }
        public MPS_UOM_Units TargetUnit { get; set; }
        public double DefaultValue { get; set; }
        public double MinSetPoint { get; set; }
        public double MaxSetPoint { get; set; }
        public IfoProperties Indices { get; } = new foProperties();

        public double Value
        {
            get { return _rx.Current != null && _rx.Current.Values.TryGetValue(Key, out double v) ? v : DefaultValue; }
            set { _rx.Current.Values[Key] = value; }
        }
    }

    public class foRxValues : foCollection<IfoRxValue>, IfoRxValues
    {
        public foRxValues() : base(v => v.Key) { }
    }

    public abstract class foRx : IfoRx
    {
        protected static readonly WKTReader Wkt = new WKTReader();
        int _pos = -1;
        foRxRecord _edit;
        bool _appending;

        protected foRx(string key, string name, string domainKey, string jobKey)
        {
            Key = key;
            Name = name;
            DomainKey = domainKey;
            JobKey = jobKey;
        }

        public string Key { get; }
        public string Name { get; set; }
        public string DomainKey { get; set; }
        public string GUID { get; set; }
        public string JobKey { get; set; }
        public bool Selected { get; set; }
        public foExtent Extent { get; } = new foExtent();
        IfoExtent IfoRx.Extent => Extent;
        public IfoRxValues Values { get; } = new foRxValues();
        public List<foRxRecord> Records { get; } = new List<foRxRecord>();
        public int RecordCount => Records.Count;
        internal foRxRecord Current => _edit ?? (_pos >= 0 && _pos < Records.Count ? Records[_pos] : null);

        public string GeometryWKT
        {
            get { return Current?.GeometryWKT; }
            set { Current.GeometryWKT = value; }
        }

        public foRxValue CreateValue(string key, string name, FODM_RxTypes rxType, string resourceKey, MPS_UOM_Units targetUnit, double defaultValue)
        {
            var value = new foRxValue(this, key) { Name = name, RxType = rxType, ResourceKey = resourceKey, TargetUnit = targetUnit, DefaultValue = defaultValue };
            ((foRxValues)Values).Add(value);
            return value;
        }

        public IfoRxValue CreateValue(string key, string name, FODM_RxTypes rxType, string resourceKey, int decimals,
            MPS_UOM_Units targetUnit, double defaultValue, double minValue, FODM_CellValueMethods method, bool visible)
        {
            return CreateValue(key, name, rxType, resourceKey, targetUnit, defaultValue);
        }

        /// <summary>Appends a zone; its polygon widens the extent.</summary>
        public foRxRecord AddRecord(string geometryWKT)
        {
            var record = new foRxRecord { GeometryWKT = geometryWKT };
            Records.Add(record);
            AddToExtent(record);
            return record;
        }

        void AddToExtent(foRxRecord record)
        {
            if (string.IsNullOrEmpty(record.GeometryWKT))
                return;
            Envelope envelope = Wkt.Read(record.GeometryWKT).EnvelopeInternal;
            Extent.AddPoint(envelope.MinX, envelope.MinY);
            Extent.AddPoint(envelope.MaxX, envelope.MaxY);
        }

        public virtual bool Initialize() => true;

        public bool MoveFirst()
        {
            _edit = null;
            _pos = 0;
            return Records.Count > 0;
        }

        public bool MoveNext()
        {
            _edit = null;
            _pos++;
            return _pos < Records.Count;
        }

        public bool AddNew()
        {
            _appending = true;
            return true;
        }

        public void Edit()
        {
            _edit = _appending ? new foRxRecord() : Records[_pos];
        }

        public void Update()
        {
            if (_appending && _edit != null)
            {
                Records.Add(_edit);
                _pos = Records.Count - 1;
                AddToExtent(_edit);
            }
            _edit = null;
        }
    }

    public class foRxPoly : foRx, IfoRxPoly
    {
        public foRxPoly(string key, string name, string domainKey, string jobKey) : base(key, name, domainKey, jobKey) { }
    }

    [ProgId("FODM.foRxSurface")]
    public class foRxSurface : foRx, IfoRxSurface
    {
        public foRxSurface() : base("", "", "", "") { }

        public foRxSurface(string key, string name, string domainKey, string jobKey) : base(key, name, domainKey, jobKey) { }

        public int NumXCells { get; private set; }
        public int NumYCells { get; private set; }
        public double XCellMeters { get; private set; }
        public double YCellMeters { get; private set; }
        public int XIdx => Current.XIdx;
        public int YIdx => Current.YIdx;

        public bool IsOutOfField
        {
            get { return Current.IsOutOfField; }
            set { Current.IsOutOfField = value; }
        }

        /// <summary>Sets the grid: cells of the given size in metres, eastward and northward from the origin.</summary>
        public void SetGrid(int numXCells, int numYCells, double xCellMeters, double yCellMeters, double originLon, double originLat)
        {
            NumXCells = numXCells;
            NumYCells = numYCells;
            XCellMeters = xCellMeters;
            YCellMeters = yCellMeters;
            double lon = 0, lat = 0;
            new foFactory().UnProjectXYtoLL(originLon, originLat, numXCells * xCellMeters, numYCells * yCellMeters, ref lon, ref lat);
            Extent.AddPoint(originLon, originLat);
            Extent.AddPoint(lon, lat);
        }

        /// <summary>Makes the cells (row by row from the south-west corner) when there are none.</summary>
        public override bool Initialize()
        {
            if (Records.Count == 0)
                for (int y = 0; y < NumYCells; y++)
                    for (int x = 0; x < NumXCells; x++)
                        Records.Add(new foRxRecord { XIdx = x, YIdx = y });
            return true;
        }

        /// <summary>
        /// Grids the zones of rx: square cells of gridSize covering its extent; a cell whose centre
        /// lies in a zone takes that zone's values, the others are out of field with value 0.
        /// </summary>
        public void Rasterize2(IfoRx rx, ImpsUOMValue gridSize, IfoCallBack callBack)
        {
            Name = rx.Name;
            DomainKey = rx.DomainKey;
            foreach (IfoRxValue column in rx.Values)
            {
                foRxValue copy = CreateValue(column.Key, column.Name, column.RxType, column.ResourceKey, column.TargetUnit, column.DefaultValue);
                foreach (IfoProperty index in column.Indices)
                    copy.Indices.Create(index.Name, "", index.Value);
            }

            var zones = new List<KeyValuePair<Geometry, Dictionary<string, double>>>();
            if (rx.MoveFirst())
            {
                do
                {
                    zones.Add(new KeyValuePair<Geometry, Dictionary<string, double>>(Wkt.Read(rx.GeometryWKT),
                        rx.Values.ToDictionary(v => v.Key, v => v.Value)));
                }
                while (rx.MoveNext());
            }

            var factory = new foFactory();
            double cell = gridSize.Convert(MPS_UOM_Units.muLen_Meters);
            double minLon = rx.Extent.MinLon, minLat = rx.Extent.MinLat, width = 0, height = 0;
            factory.ProjectLLtoXY(minLon, minLat, rx.Extent.MaxLon, rx.Extent.MaxLat, ref width, ref height);
            SetGrid(Math.Max(1, (int)Math.Ceiling(width / cell)), Math.Max(1, (int)Math.Ceiling(height / cell)), cell, cell, minLon, minLat);

            Records.Clear();
            for (int y = 0; y < NumYCells; y++)
            {
                for (int x = 0; x < NumXCells; x++)
                {
                    double lon = 0, lat = 0;
                    factory.UnProjectXYtoLL(minLon, minLat, (x + 0.5) * cell, (y + 0.5) * cell, ref lon, ref lat);
                    var centre = new Point(lon, lat);
                    var zone = zones.FirstOrDefault(z => z.Key.Intersects(centre));
                    var record = new foRxRecord { XIdx = x, YIdx = y, IsOutOfField = zone.Key == null };
                    foreach (IfoRxValue column in Values)
                        record.Values[column.Key] = zone.Key == null ? 0 : zone.Value[column.Key];
                    Records.Add(record);
                }
                callBack?.Progress((y + 1.0) / NumYCells);
            }
        }
    }

    public class foRxs : foCollection<IfoRx>, IfoRxs
    {
        public foRxs() : base(r => r.Key) { }

        public IfoRxSurface CreateRxSurface(string key, string name, string domainKey, string jobKey, int numXCells, int numYCells,
            double xCellMeters, double yCellMeters, double originLon, double originLat)
        {
            var surface = new foRxSurface(key, name, domainKey, jobKey);
            surface.SetGrid(numXCells, numYCells, xCellMeters, yCellMeters, originLon, originLat);
            Add(surface);
            return surface;
        }

        public IfoRxPoly CreateRxPoly(string key, string name, string domainKey, string jobKey)
        {
            var poly = new foRxPoly(key, name, domainKey, jobKey);
            Add(poly);
            return poly;
        }
    }
}
